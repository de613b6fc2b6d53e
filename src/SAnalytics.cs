/*
 * Sends a one-time request to a web endpoint on mobile platforms, keyed by a per-platform game ID
 * set in the inspector. Start picks the ID, then the coroutine posts the request and records
 * success in PlayerPrefs so later launches skip it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SAnalytics : MonoBehaviour
{
    public int gameIDAndroid;
    public int gameIDIOS;
    public string APIURL = "http://monitor.example/sanalyticsapi/recordme/";

	void Start ()
    {
        int gameID = 0;

        if (_isIOS())
        {
            gameID = gameIDIOS;
        }
        if (_isAndroid())
        {
            gameID = gameIDAndroid;
        }

        // A zero or negative ID disables the request, and zero is also what gameID stays at on
        // platforms other than iOS and Android.
        if (gameID > 0 && !_isRequested())
        {
            StartCoroutine(processRecordMe(gameID));
        }
    }

    void _setRequested()
    {
        PlayerPrefs.SetInt("sanalytics_requested", 1);
    }

    bool _isRequested()
    {
        return (PlayerPrefs.GetInt("sanalytics_requested", 0) == 1) ? true : false;
    }

    IEnumerator processRecordMe(int gameID)
    {
        WWWForm form = new WWWForm();
        form.AddField("rnd", UnityEngine.Random.Range(0, 100000));

        string requestURL = APIURL + "?game_id=" + gameID.ToString();
        WWW w = new WWW(requestURL, form);

        yield return w;
        // On error the PlayerPrefs flag stays unset, so the next launch tries again.
        if (!string.IsNullOrEmpty(w.error))
        {
        }
        else
        {
            _setRequested();
        }
    }

    bool _isIOS()
    {
        return (Application.platform == RuntimePlatform.IPhonePlayer) ? true : false;
    }

    bool _isAndroid()
    {
        return (Application.platform == RuntimePlatform.Android) ? true : false;
    }
}
