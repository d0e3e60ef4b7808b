/*
 * Switches between the playlists listed in bgmName. ChangeBroadcast advances and wraps the index,
 * stops all playlists and plays the "FMchaos" sound. It then schedules SetBroadcast after a random
 * 0.1–0.5 s, which stops that sound and starts the chosen playlist. isChanging rejects further
 * changes until SetBroadcast runs. Start picks a starting index and, one second later, looks up a
 * CarInsideRadio to animate.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class BroadcastScript : MonoBehaviour 
{
    public string[] bgmName;
    public int currbroads;

	CarInsideRadio broadcastui;
	bool isChanging = false;

    public Text musicName;
	bool isPlayAnim = false;

	public void ChangeBroadcast()
    {
        if(isChanging)
        {
            return;
        }
        currbroads++;
		isChanging = true;

        if (broadcastui)
        {
            broadcastui.StartPlay();
        }


         // Wraps the index: with three names, index 2 advances to 3 and resets to 0.
         if(currbroads >= bgmName.Length)
        {
            currbroads = 0;
        }

        // The label is one-based, so index 0 shows "Music1".
        musicName.text = "Music" + (currbroads +1);

        MasterAudio.StopAllPlaylists();

        MasterAudio.PlaySound("FMchaos");

		Invoke ("SetBroadcast",Random.Range(0.1f,0.5f));
	}

	void SetBroadcast()
	{
        MasterAudio.StopAllOfSound("FMchaos");
		if (!isPlayAnim) 
        {
            // The label tween is shown only on the first change.
            isPlayAnim = true;
            musicName.GetComponent<UITween>().Show();
		}
		isChanging = false;
        MasterAudio.StartPlaylist(bgmName[currbroads]);

	}

	void Start ()
    {
        currbroads = Random.Range(0, bgmName.Length -1);
        Invoke("StartBroadcast", 1.0f);
        musicName.text = "Music" + (currbroads+1);
    }


	void StartBroadcast()
	{
        broadcastui = FindObjectOfType<CarInsideRadio>();
		
		if (broadcastui) 
		{
			broadcastui.StartPlay ();
		}
	}
}
