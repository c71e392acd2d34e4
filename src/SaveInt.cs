/*
 * Saves and loads the international game through ES2, using one fixed save key and one temporary
 * key. SaveData starts the SaveGame coroutine on the game instance. SaveGame writes a metadata
 * record and the whole game object under tags of the temporary key, and SaveSuccess then swaps the
 * temporary entry in for the real save. Static flags shared across calls let only one save run at
 * a time and keep one pending request to replay afterwards. LoadData rebuilds InternationalGame
 * from the real save and drives the loading screen, while GetMetaData and DoesSaveFileExist read
 * the same key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using CielaSpike;

public class SaveInt : MonoBehaviour
{
    /// <summary>
    /// Set by SaveGame and read by SaveSuccess as the key the temporary entry is renamed to.
    /// </summary>
    static string saveFileName = string.Empty;
    /// <summary>
    /// Stays true from the start of a save until SaveSuccess finishes it or a failure path clears
    /// it; SaveGame treats it as stale after five seconds.
    /// </summary>
    private static bool saveInProgress = false;
    private static float saveStartTime = 0.0f;
    private static bool showSaveAnimation = false;
    /// <summary>
    /// saveQueued and queuedAnimation hold at most one pending request, so a later request made
    /// during the same save overwrites the animation choice and SaveSuccess replays it once.
    /// </summary>
    private static bool saveQueued = false;
    private static bool queuedAnimation = false;
    public static bool LoadGameFailure = false;

    /// <summary>
    /// The coroutine runs on InternationalGame.Instance, so that instance must exist before any
    /// save is requested.
    /// </summary>
    public static void SaveData(bool showAnimation = true)
    { 
        InternationalGame.Instance.StartCoroutine(SaveGame(showAnimation));
    }

    private static IEnumerator SaveGame(bool showAnimation = true)
    {
        Save.saveVersion = 6;
        // Example: a save that started at 10.0 seconds and is still marked running at 15.5 is
        // cleared, and this call goes ahead as a new save.
        if (saveInProgress && (Time.realtimeSinceStartup - saveStartTime) > 5.0f)
        {
            // sometimes the save function gets stuck so just go again
            saveInProgress = false;
        }

        if (!saveInProgress)
        {
            saveInProgress = true;
            saveStartTime = Time.realtimeSinceStartup;

            // Creates metadata for the current save.
            int owner = InternationalGame.Instance.g_currUser;

            // ManagedClub is indexed by the current user, and that club's id also supplies the
            // metadata's clubId and display name.
            int managedClubID = InternationalGame.Instance.ManagedClub[owner].ClubID;
            SaveMetadataInt metaData = new SaveMetadataInt
            {
                BuildVersion = string.Empty,
                DataFileName = string.Empty,
                GameDate = InternationalGame.Instance.CurrentDate,
                Name = InternationalClub.GetName(managedClubID),
                SaveDate = System.DateTime.Now,
                clubId = managedClubID
            };
            saveFileName = "SM2018_save_INT";
            showSaveAnimation = showAnimation;
            if (showSaveAnimation)
            {
                Helpers.ShowSaveToast();
            }

            Game.instance.transferInstance = Transfers.GetInstance();

            // Save to file
            try
            {
                string Path = "SM2018_save_INT_TEMP?tag=metadata";
                Path = Path.Replace("&#34;", string.Empty);
                // The metadata goes in first because SaveSuccess checks for this tag before it
                // promotes the temporary entry.
                ES2.Save(metaData, Path);
                        
                // SaveInBackgroundThread is called directly here and returns false only after it
                // has done its own logging, toast and deletion of the temporary key.
                if (SaveInBackgroundThread()) SaveSuccess();
                else Helpers.ShowSaveToastFailed(); 
            }
            catch (Exception exception)
            {
                saveInProgress = false;
                Debug.LogError("SaveInt::SaveGame() - failed to save data - " + exception.Message + " - " + exception.StackTrace);
                Helpers.ShowSaveToastFailed(); 

                // Deleting the temporary key stops a half-written save from ever being renamed,
                // and nothing in this path touches the real save key.
                ES2.Delete("SM2018_save_INT_TEMP");
            }            
        }
        else
        {
            // A save is already running, so this request is only recorded; SaveSuccess replays it,
            // and no other path does.
            saveQueued = true;
            queuedAnimation = showAnimation;
        }
        yield break;
    }
    private static bool SaveInBackgroundThread()
    {
        bool success = false;
        try
        {
            // The whole InternationalGame instance is stored under the intergame tag, and LoadData
            // reads that same tag back with LoadObject.
            ES2.Save(InternationalGame.Instance, "SM2018_save_INT_TEMP?tag=intergame");
            success = true;
        }
        catch (Exception exception)
        {
            // This method clears the lock itself, because it swallows the exception and SaveGame's
            // catch never sees it.
            saveInProgress = false;
            Debug.LogError("SaveInt::SaveInBackgroundThread() - failed to save data - " + exception.Message + " - " + exception.StackTrace);
            Helpers.ShowSaveToastFailed(); 
            ES2.Delete("SM2018_save_INT_TEMP");
            success = false;
        }
        return success;
    }    
    public static void fillMissingData()
    {
        InternationalGame theGame = InternationalGame.Instance;
        UI.GetInstance().topBarInt.GetComponent<TopBarInt>().Init();
    }

    private static void SaveSuccess()
    {
        string tempMetaFile = "SM2018_save_INT_TEMP?tag=metadata";
        // If the temporary metadata is absent, the failure toast is shown and saveInProgress stays
        // set, so later saves queue until the five-second check in SaveGame lets one through.
        if (ES2.Exists(tempMetaFile))
        {
            if (ES2.Exists(saveFileName))
            {
                // The old save is deleted before the rename so that the temporary key can take the
                // real name.
                ES2.Delete(saveFileName); 
            }
            ES2.Rename("SM2018_save_INT_TEMP", saveFileName);

            saveInProgress = false;
            // Cleared before the replay, so the replayed save does not replay itself again.
            bool replayQueued = saveQueued;
            saveQueued = false;
            if (replayQueued)
            {
                SaveData(queuedAnimation);
            }

            // StartCoroutine runs SaveGame at once up to its first yield, and SaveGame has none
            // before its yield break, so any replay above has already finished and set
            // showSaveAnimation to the queued choice.
            if (showSaveAnimation)
            {
                Helpers.ShowSaveToastDone(); 
            }
        }
        else
        {
            Helpers.ShowSaveToastFailed(); 
        }// EOF if exists temp file
    }

    public static bool DoesSaveFileExist()
    {
        return ES2.Exists("SM2018_save_INT");
    }
    public static IEnumerator LoadData()
    {
        string saveFilename = "SM2018_save_INT";

        Save.saveVersion = 6;
        // When there is no save file the coroutine ends at once and leaves isGameLoading
        // untouched.
        if (ES2.Exists(saveFilename))
        {
            // The flag is set before the first yield and cleared only at the very end, so the load
            // counts as busy for the whole sequence.
            Constants.isGameLoading = true;

            yield return Ninja.JumpToUnity;

            GameObject gameContainer = GameObject.Find("GameContainer").gameObject;

            SaveMetadataInt data = ES2.Load<SaveMetadataInt>(saveFilename + "?tag=metadata");
            // The component is added to GameContainer first, so the load fills it (ES2 reuses an
            // InternationalGame in the scene) and only one game starts.
            gameContainer.AddComponent<InternationalGame>();
            InternationalGame.Instance = (InternationalGame)ES2.LoadObject(saveFilename + "?tag=intergame");
            Game.instance.g_PlayerData = InternationalGame.Instance.g_PlayerData;
            UI.screens[0].SetActive(false);
            // Screen 0 is hidden, and screen 201 is created if needed and shown; the loading panel
            // is then looked up by name under TeamSelectScreen.
            UI.GetInstance().CheckForAndCreateScreenIfNeededInt(201);
            UI.screens[201].SetActive(true);

            GameObject panel = GameObject.Find("TeamSelectScreen").transform.Find("LoadingPanel").gameObject;
            panel.SetActive(true);
            panel.transform.Find("ProgressBar").gameObject.SetActive(true);
            panel.transform.Find("LoadSpin").gameObject.SetActive(false);

            // Progress starts at 0.05, and the short wait plus the end-of-frame yield let the
            // panel draw before the rest of the work runs.
            UI.SetLoadingScreenStatusInt(Translation.GetText("loading-save-game"), 0.05f);
            yield return new WaitForSeconds(0.05f);
            yield return new WaitForEndOfFrame();

            // fillMissingData, which re-initialises the TopBarInt component, runs only on builds
            // that are not desktop.
            if (!Game.isDesktop)
            {
                fillMissingData();
            }

            yield return Ninja.JumpBack;
            UI.GetInstance().HideGenericLoadingInt();
            Constants.isGameLoading = false; // clear lock
        }
        yield break;
    }

    public static void RestartGame()
    {
        // The save file is removed before the game is marked as manually terminated.
        if (ES2.Exists("SM2018_save_INT")) ES2.Delete("SM2018_save_INT");
        InternationalGame.Instance.UpdateEndStatus(InternationalGame.EndGameType.INTERMANUALTERMINATED);
    }
    public static SaveMetadataInt GetMetaData()
    {
        // Returns null when no save exists, so callers must check the result before reading its
        // fields.
        SaveMetadataInt data = null;
        if (DoesSaveFileExist())
        {
            string saveFilename = "SM2018_save_INT";
            data = ES2.Load<SaveMetadataInt>(saveFilename + "?tag=metadata");
        }
        return data;
    }
}
