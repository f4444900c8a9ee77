/*
 * The experience each of the 30 levels takes. The first three are 0, so roads 1-3 are open from
 * the start and a calculated level of 2 is player level 0.
 */
public static class GameMetadata
{
    public static int[] player_exp_config = {
        0, 0, 0, 20, 30, 40, 50, 60, 70, 80,
        90, 100, 110, 120, 130, 140, 150, 160, 170, 180,
        190, 200, 210, 220, 230, 240, 250, 260, 270, 280
    };
}
