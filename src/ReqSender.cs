/*
 * Posts a best score with the player's Facebook id and reports the outcome to the native layer. A
 * response of exactly 1 reports success, any other text reports 0 and is logged, and a network
 * error is only logged.
 */
using System;
using System.Collections;
using UnityEngine;

public class ReqSender : MonoBehaviour
{
    private int preMaxScore;

    public void sendRequest(int maxScore)
    {
        if (CommonVars.user_facebook_id == null)
        {
            return;
        }
        // A later call overwrites preMaxScore, so a pending request reports the latest score.
        preMaxScore = maxScore;
        String rootPath = "http://scores.example/gamesuser/user/udateMscore";
        String reqUrl = rootPath + "?faceId=" + CommonVars.user_facebook_id
            + "&maxScore=" + maxScore;
        StartCoroutine(SendPostReq(reqUrl));
    }

    private IEnumerator SendPostReq(String urlStr)
    {
        WWWForm wForm = new WWWForm();
        WWW postData = new WWW(urlStr, wForm);
        yield return postData;
        if (postData.error != null)
        {
            Debug.Log(postData.error);
        }
        else
        {
            String returnStr = postData.text;
            if (returnStr.CompareTo("1") == 0)
            {
                Native_Manager.N_maxscore_updated(preMaxScore, 1);
            }
            else
            {
                Native_Manager.N_maxscore_updated(preMaxScore, 0);
                Debug.Log(returnStr);
            }
        }
    }

}
