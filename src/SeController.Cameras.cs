/*
 * Sets up the match engine's sound ids, debug stat holders and camera switching. SetupMatchCameras
 * fills the cameras array from the scene, with GameCamera in slot 0. DrawCurrentCam then turns on
 * only the camera at currentCam and points the overlay canvas at it. A coroutine splits the
 * last-five-possession box evenly between home and away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match Engine Controller
/// </summary>
public partial class SeController : MonoBehaviour
{
  /// <summary>
  /// Set once when the class is first initialised, so a later change to Game.isInternational has no
  /// effect.
  /// </summary>
  private static int NUM_PLAYERS = Game.isInternational ? 23 : 18;

  /// <summary>
  /// Sound ids run consecutively from 0 to 8.
  /// </summary>
  public static int SND_WHISTLE = 0;
  public static int SND_BALL = 1;
  public static int SND_CROWD = 2;
  public static int SND_GOAL = 3;
  public static int SND_MISS = 4;
  public static int SND_FARMISS = 5;
  public static int SND_ROAR = 6;
  public static int SND_JEER = 7;
  public static int SND_CROWD_INT = 8;

  public class cSoundTrigger
  {
    public string type = string.Empty;
    public float time;
    public float volume = 1.0f;
    public int id;
  }

  /// <summary>
  /// Each counter is a two-element integer array.
  /// </summary>
  public class cDebugInfo
  {
    public int[] goals = new int[2];
    public int[] shot = new int[2];
    public int[] shotot = new int[2];
    public int[] yellows = new int[2];
    public int[] reds = new int[2];
    public int[] injuries = new int[2];
    public int[] ownGoals = new int[2];
    public int[] pens = new int[2];
    public int[] pensOT = new int[2];
    public int[] corners = new int[2];
    public int[] shootout = new int[2];
  }

  /// <summary>
  /// Float copies of the cDebugInfo counters, with extra counters and the played and deadBall
  /// totals.
  /// </summary>
  public class cDebugStats
  {
    public int played;
    public int deadBall;

    public float[] throwins = new float[2];
    public float[] catches = new float[2];
    public float[] saves = new float[2];
    public float[] post = new float[2];
    public float[] cepts = new float[2];
    public float[] goals = new float[2];
    public float[] shot = new float[2];
    public float[] shotot = new float[2];
    public float[] yellows = new float[2];
    public float[] reds = new float[2];
    public float[] injuries = new float[2];
    public float[] ownGoals = new float[2];
    public float[] pens = new float[2];
    public float[] pensOT = new float[2];
    public float[] corners = new float[2];
    public float[] shootout = new float[2];
  }

  private enum MatchPerspective
  {
    Overview,
    Real
  }

  /// <summary>
  /// The camera button shows a 1-based number, so currentCam 0 is labelled "1".
  /// </summary>
  private void DrawCurrentCam()
  {
    for (int i = 0; i < cameras.Length; i++)
    {
      cameras[i].enabled = i == currentCam;
    }

    GameObject topPanel = this.topPanel;
    topPanel.transform.Find("CameraButton/Text").GetComponent<Text>().text = (currentCam + 1).ToString();

    GameObject.Find("OverlayCanvasMatch").GetComponent<Canvas>().worldCamera = cameras[currentCam];
  }

  private void SetupMatchCameras()
  {
    Camera[] sceneCameras = Object.FindObjectsOfType<Camera>();

    // One slot fewer than the scene's cameras, because IntroCamera is skipped; this assumes the
    // scene has exactly one IntroCamera.
    cameras = new Camera[sceneCameras.Length - 1];

    int index = 1;

    for (int i = 0; i < sceneCameras.Length; i++)
    {
      if (sceneCameras[i].name == "GameCamera")
      {
        cameras[0] = sceneCameras[i];
      }
      else if (sceneCameras[i].name != "IntroCamera")
      {
        // The name's last character is the slot index, so "Camera3" goes to cameras[3]. A
        // non-digit last character makes int.Parse throw.
        string test = sceneCameras[i].name[sceneCameras[i].name.Length - 1].ToString();
        cameras[int.Parse(test)] = sceneCameras[i];
        index++;
      }
    }
  }

  IEnumerator AdjustLast5PossesionForDesktop()
  {
    // Waits until the end of the frame so the layout has set the box's rect width.
    yield return new WaitForEndOfFrame();
    var boxWidth = GameObject.Find("OverlayCanvasMatch/MatchOverlay/Last5Possesion").GetComponent<RectTransform>().rect.width;

    RectTransform HomeRect = GameObject.Find("OverlayCanvasMatch/MatchOverlay/Last5Possesion/Home").GetComponent<RectTransform>();
    // Each side gets half the box width, so a 400-wide box gives 200 each; the height is kept.
    HomeRect.sizeDelta = new Vector2(boxWidth / 2, HomeRect.sizeDelta.y);

    RectTransform AwayRect = GameObject.Find("OverlayCanvasMatch/MatchOverlay/Last5Possesion/Away").GetComponent<RectTransform>();
    AwayRect.sizeDelta = new Vector2(boxWidth / 2, AwayRect.sizeDelta.y);
  }

}
