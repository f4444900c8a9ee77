/*
 * Builds the scenes that the engine would load from its scene files, each object named after the
 * field that holds it, and registers them under the names that the scripts load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code when it is loaded: register maps the names portal, main and wheel to
/// builder methods. Each builder makes new objects, each named after the field it fills, and wires
/// them into the scene's scripts. The four static materials are made once and shared by every
/// portal load, and the other objects are new each time.
/// </summary>
public static class Scenes
{
    // Materials are assets: they outlive scene loads, as the theme colour of the first entry must.
    static Material m_road = material("m_road");
    static Material m_ball = material("m_ball");
    static Material m_model_light = material("m_model_light");
    static Material m_original_light = material("m_original_light");

    public static void register()
    {
        SceneManager.register_scene("portal", portal);
        SceneManager.register_scene("main", main);
        SceneManager.register_scene("wheel", wheel);
    }

    /// <summary>
    /// Makes a new material on the Standard shader at each call, with the name that show prints.
    /// </summary>
    static Material material(string name)
    {
        return new Material(Shader.Find("Standard")) { name = name };
    }

    /// <summary>
    /// Makes an object with the given name and returns the one component added to it, so the caller
    /// can set its fields.
    /// </summary>
    static T add<T>(string object_name) where T : Component, new()
    {
        return new GameObject(object_name).AddComponent<T>();
    }

    public static void portal()
    {
        PortalManager portal = add<PortalManager>("portal");
        portal.m_road = m_road;
        portal.m_ball = m_ball;
        portal.m_model_light = m_model_light;
        portal.m_original_light = m_original_light;
        portal.sphere_ball_obj = new GameObject("sphere_ball_obj");
        // The ball model shows the shared m_ball material, the same one PortalManager holds.
        portal.sphere_ball_obj.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { m_ball };
        portal.main_ball = new GameObject("main_ball");
        portal.camObj = new GameObject("camObj");
        portal.player_ball_container = new GameObject("player_ball_container");
        portal.main_camera = add<Camera>("main_camera");
        portal.main_camera.gameObject.AddComponent<PortalSoundManager>();
        portal.download_attacher = add<ReqSender>("download_attacher").gameObject;
    }

    public static void main()
    {
        BallController ball = add<BallController>("ball");
        ball.gameObject.AddComponent<Collider>();
        ball.dead_explosion = add<ParticleSystem>("dead_explosion");
        // Both particle objects start inactive, so GameObject.Find, and with it send, does not
        // reach them.
        ball.dead_explosion.gameObject.SetActive(false);
        ball.ps_money = add<ParticleSystem>("ps_money");
        ball.ps_money.gameObject.SetActive(false);
        ball.sound_m = add<CameraTracking>("camObj");
        ball.game_manager = add<mmm>("game_manager");
        // The object named camObj carries the CameraTracking that the ball uses as sound_m, and it
        // is also the camera that mmm moves each frame.
        ball.game_manager.camObj = ball.sound_m.gameObject;
        ball.game_manager.ball = ball.gameObject;
        ball.num_tip = add<Text>("num_tip");
        ball.door_tip_text = add<Text>("door_tip_text");
    }

    public static void wheel()
    {
        GameObject wheel = new GameObject("wheel");
        wheel.AddComponent<Rigidbody>();
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 30f;
        controller.motionVectorRenderer = add<MeshRenderer>("motionVectorRenderer");
        // Unlike the four static materials, this one is new at each wheel load.
        controller.motionVectorRenderer.material = material("wheel_motion");
    }
}
