/*
 * Holds the lobby's remembered selections in a lazily created singleton: the last chosen mode, the
 * story channel and episode, and the characters and music last picked for track and random play.
 * Mode changes go through SaveGameMode, which writes to storage at once. SaveToFile and
 * LoadFromFile move only the mode, channel and episode through RHDataIO under fixed keys; the
 * character and music fields live only in memory.
 */
using UnityEngine;
using RHUtil.IO;
using Melmemex.Data;
using JsonFx.Json;

public class RHUI_UIData
{
    private const string UI_STATE_FORM_KEY = "UIStateForm";
	private const string UI_CURRENT_GAMEMODE_KEY = "UICurrentGameMode";
	private const string UI_CURRENT_CHANNEL_KEY = "UICurrentChannel";
    private const string UI_CURRENT_EPISODE_KEY = "UICurrentEP";

    private static RHUI_UIData instance;
	public UI_SCENE_STATE gameMode = UI_SCENE_STATE.Episode;
    public USER_SELCTED_CHARCTER channel;
    public EPISODE_STATE ep;    
    public USER_SELCTED_CHARCTER trackPlaySelectedCharacter;
    public USER_SELCTED_CHARCTER randomPlaySelectedCharacter;
    public string trackPlayLastSelectedMusic = string.Empty;
    public string jukeboxLastSelectedMusic = string.Empty;

	private RHUI_UIData()
	{
		LoadFromFile();
	}

	public static RHUI_UIData Instance
	{
		get
		{
			// The constructor is private, so this getter is the only way to get an instance, and
			// it creates that instance on first use.
			if(instance == null) instance = new RHUI_UIData();
			return instance;
		}
	}

    private struct StateForm
    {
        public UI_SCENE_STATE gameMode;
        public USER_SELCTED_CHARCTER channel;
        public EPISODE_STATE ep;

        public StateForm(UI_SCENE_STATE mode,
                         USER_SELCTED_CHARCTER channel,
                         EPISODE_STATE ep)
        {
            this.gameMode = mode;
            this.channel = channel;
            this.ep = ep;
        }
    }

	/// <summary>
	/// Resets the selections to the first story channel and episode and persists them immediately.
	/// </summary>
	public void InitState()
	{
		gameMode = UI_SCENE_STATE.Episode;
		channel = USER_SELCTED_CHARCTER.Ann;
        ep = EPISODE_STATE.Episode1;
		SaveToFile();
	}
	
	public void SaveStoryMode(USER_SELCTED_CHARCTER channel, EPISODE_STATE ep)
	{		
        // The mode is written first, so the file still holds the old channel and episode until the
        // next SaveToFile; the lobby calls SaveToFile right after this.
        SaveGameMode(UI_SCENE_STATE.Episode);
		this.channel = channel;
        this.ep = ep;
	}

    public void SaveTrackPlay(USER_SELCTED_CHARCTER character, string musicID = "") 
    {
        this.trackPlaySelectedCharacter = character;

        // An empty musicID, which is also the default argument, keeps the previously remembered
        // track.
        if (musicID != string.Empty)
        {
            this.trackPlayLastSelectedMusic = musicID;
        }

        SaveGameMode(UI_SCENE_STATE.TrackPlay); 
    }

    public void SaveRandomPlay(USER_SELCTED_CHARCTER character)
    {
        this.randomPlaySelectedCharacter = character;

        SaveGameMode(UI_SCENE_STATE.RandomPlay);
    }

    public void SaveJukebox(string musicID) 
    {
        // The track is kept only in memory; nothing is written to storage.
        this.jukeboxLastSelectedMusic = musicID;
    }

	public void SaveGameMode(UI_SCENE_STATE gameMode)
	{
		this.gameMode = gameMode;		
		SaveToFile();
	}

	public void SaveToFile()
	{
		RHDataIO.SaveData<UI_SCENE_STATE>(gameMode, UI_CURRENT_GAMEMODE_KEY);
		RHDataIO.SaveData<USER_SELCTED_CHARCTER>(channel, UI_CURRENT_CHANNEL_KEY);
		RHDataIO.SaveData<EPISODE_STATE>(ep, UI_CURRENT_EPISODE_KEY);
    }
	
	public void LoadFromFile()
	{
		// Only the three persisted fields are restored; what LoadData returns for a key that was
		// never saved is up to RHDataIO.
		gameMode = RHDataIO.LoadData<UI_SCENE_STATE>(UI_CURRENT_GAMEMODE_KEY);
		channel = RHDataIO.LoadData<USER_SELCTED_CHARCTER>(UI_CURRENT_CHANNEL_KEY);
        ep = RHDataIO.LoadData<EPISODE_STATE>(UI_CURRENT_EPISODE_KEY);
    }
	
}
