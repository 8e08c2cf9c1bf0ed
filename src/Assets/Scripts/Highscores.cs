/*
 * Sends scores to the leaderboard service at webURL and fetches its list back, each through a
 * coroutine that waits for the request and only logs errors. Awake downloads the list as soon as
 * the component loads, and the game over scripts call AddNewHighscore. The downloaded text is
 * parsed into highscoresList and appended to the highscoreList text field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class Highscores : MonoBehaviour {

    const string privateCode = "YOUR_PRIVATE_CODE";
    const string publicCode = "YOUR_PUBLIC_CODE";
    public string webURL = "http://dreamlo.com/lb/";

    public Text highscoreList;

    public Highscore[] highscoresList;

    private void Awake()
    {
        DownloadHighscores();
    }

    public void AddNewHighscore(string username, int score)
    {
        StartCoroutine(UploadNewHighscore(username, score));

    }

    IEnumerator UploadNewHighscore(string username, int score)
    {
        // The name is URL-escaped, so spaces or slashes in it stay inside one path segment.
        WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(username) + "/" + score);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
            print("Upload SUccessful");
        else
        {
            print("Error Uploading " + www.error);
        }
    }

    public void DownloadHighscores()
    {
        StartCoroutine("DownloadHighscoresFromDatabase");
    }

    IEnumerator DownloadHighscoresFromDatabase()
    {
        WWW www = new WWW(webURL + publicCode + "/pipe/0/20");
        yield return www;


        if (string.IsNullOrEmpty(www.error))
        {
            FormatHighscores(www.text);
        }
        else
        {
            print("Error Uploading " + www.error);
        }
    }

    void FormatHighscores(string textStream)
    {
        string[] entries = textStream.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

        highscoresList = new Highscore[entries.Length];

        for(int i = 0; i < entries.Length; i++)
        {
            // Only the first two '|' fields are read, and int.Parse throws if the second is not a
            // number; a line "player|120" appends "0) player: 120", numbering from 0.
            string[] entryInfo = entries[i].Split(new char[] { '|' });
            string username = entryInfo[0];
            int score = int.Parse(entryInfo[1]);
            highscoresList[i] = new Highscore(username, score);

            // Appends rather than replaces, so a second download adds the list again below the
            // first.
            highscoreList.text += "\n" + i + ") "   +  highscoresList[i].username + ": " + highscoresList[i].score;

        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public struct Highscore
    {
        public string username;
        public int score;

        public Highscore(string _username, int _score)
        {
            username = _username;
            score = _score;
        }
    }
}
