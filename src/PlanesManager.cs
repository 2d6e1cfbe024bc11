/*
 * Runs one mission. Awake registers the static instance and prepares helper components; Start
 * finds the Player, initialises squadrons, sets target counts and shows the objectives; Update
 * moves the clock, checks loss and win conditions and idles every squadron each frame. The
 * squadrons' plane arrays are the shared state: the target queries scan them, filtered by a party
 * bitmask whose bit 1 also covers the player, and RemovePlane and DeletePlane null entries out in
 * place. EndMission and AbortMission set missionEnded so Update stops checking, and CalculateStars
 * turns the final time or mission state into stars.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlanesManager : MonoBehaviour
{
   public virtual void Main()
   {
   }
   
   public MissionType missionType;
   
   /// <summary>
   /// Defaults to 3. It counts down in Eliminate missions and up in the others, and
   /// SetupMissionType zeroes it for Destroy and Protect.
   /// </summary>
   public float time;
   
   private GameObject pPlayer;
   
   private Airplane pPlayerAirplane;
   
   public TextMesh pGui;
   
   public TextMesh pGuiTimer;
   
   /// <summary>
   /// Static, so the result set by CalculateStars is still readable after this object is gone.
   /// </summary>
   [NonSerialized]
   public static int stars;
   
   /// <summary>
   /// Whole seconds shown by PrintTimer; a negative value, the default -1, hides the timer text at
   /// Start.
   /// </summary>
   public int timer;

   private GameObject playerPlane;
   
   private int playerParty;
   
   /// <summary>
   /// Three thresholds read by CalculateStars, compared against time.
   /// </summary>
   public float[] starTimes;
   
   public squadronClass[] squadron;
   
   private squadronClass waitingSquadron;
   
   /// <summary>
   /// Target count taken at setup; in Eliminate missions a timeout only wins if PlanesToDestroy has
   /// fallen below it.
   /// </summary>
   public int startTargetCount;
   
   private GameObject quickMessage;
   
   [NonSerialized]
   public static PlanesManager instance;
   
   /// <summary>
   /// Filled when sounds are turned off and reused to restart them, so TurnAllSounds(false) has to
   /// run before TurnAllSounds(true).
   /// </summary>
   [NonSerialized]
   private static AudioSource[] loopedAudio;
   
   private int planesToDestroy;
   
   private int planesToProtect;
   
   public int environment;
   
   public bool hideRadarStars;
   
   public ProtectType protectType;
   
   [HideInInspector]
   public DefeatReason defeatReason;
   
   /// <summary>
   /// Once set, Update returns at once, which keeps a second end or abort coroutine from starting.
   /// </summary>
   private bool missionEnded;
   
   public PlanesManager()
   {
      time = 3f;
      timer = -1;
      playerParty = 1;
      starTimes = new float[3];
   }
   
   public virtual void Awake()
   {
      // Set in Awake so other components can reach the manager from their own Start.
      instance = this;
      UnityEngine.Object.Instantiate(Resources.Load("GlobalAudio"));
      MissionInterface mi = (MissionInterface)GetComponent(typeof(MissionInterface));
      if (mi == null)
         gameObject.AddComponent(typeof(MissionInterface));
      // The CloudManager's cloud reference is handed to MissionSettings and the CloudManager
      // component is removed.
      CloudManager cm = (CloudManager)GetComponent(typeof(CloudManager));
      GameObject cloudObject = null;
      if (cm)
         cloudObject = cm.cloud;
      UnityEngine.Object.Destroy(cm);
      MissionSettings ms = (MissionSettings)GetComponent(typeof(MissionSettings));
      if (ms == null)
         ms = (MissionSettings)gameObject.AddComponent(typeof(MissionSettings));
      if (cloudObject)
         ms.clouds = cloudObject;
      ((RenderSettingsChanger)UnityEngine.Object.FindObjectOfType(typeof(RenderSettingsChanger))).Set(environment);
   }
   
   public virtual void SetupMissionType()
   {
      // Destroy and Protect count time up from zero, while Eliminate keeps the configured value as
      // a countdown.
      if (missionType == MissionType.Destroy || missionType == MissionType.Protect)
         time = 0;
      if (missionType == MissionType.Destroy || missionType == MissionType.Eliminate)
         startTargetCount = PlanesToDestroy();
      else
         startTargetCount = PlanesToProtect();
   }
   
   public virtual void Start()
   {
      Settings.StartMission();
      gameObject.AddComponent(typeof(FadeInOut));
      ((FadeInOut)gameObject.GetComponent(typeof(FadeInOut))).FadeIn(2f);
      pPlayer = GameObject.Find("Player");
      // Update reads this Airplane's HP, so the scene needs an object named Player that carries an
      // Airplane.
      pPlayerAirplane = (Airplane)pPlayer.GetComponent(typeof(Airplane));
      if (timer < 0)
      {
         if (pGuiTimer)
            pGuiTimer.gameObject.SetActive(false);
      }
      else
         PrintTimer();
      // Spawn runs before SetupMissionType, so the target counts are taken from squadrons that are
      // already initialised.
      Spawn();
      SetupMissionType();
      DisplayScreen(ScreenType.MissionObjectives);
   }
   
   /// <summary>
   /// x spreads over +-spread, height is 200+-20, depth grows 30 per index, e.g. i = 2, spread 50
   /// gives z = 160.
   /// </summary>
   public virtual Vector3 FindFreePos(float spread, int i)
   {
      return new Vector3(UnityEngine.Random.Range(-spread,spread),200 + UnityEngine.Random.Range(-20f,20f),i * 30 + spread * 2);
   }
   
   public virtual void Spawn()
   {
      // With no squadrons it returns early, but playerPlane is still set for the target queries.
      playerPlane = pPlayer;
      playerParty = 1;
      if (squadron.Length <= 0)
         return;
      for (int i = 0; i < squadron.Length; i++)
      {
         squadron[i].Init(this);
         squadron[i].Idle();
      }
   }
   
   public virtual void PrintTimer()
   {
      if (!pGuiTimer)
         return;
      // For example, timer 125 gives min 2 and sec 5, shown as 2:05.
      int min = timer / 60;
      int sec = timer % 60;
      if (sec < 10)
         pGuiTimer.text = string.Empty + min + ":0" + sec;
      else
         pGuiTimer.text = string.Empty + min + ":" + sec;
   }
   
   public virtual string GetTimeAsString()
   {
      // For example, time 75.6 gives 1:15; the fractional seconds are dropped.
      int min = (int)(time / 60);
      int sec = (int)(time % 60);
      if (sec >= 10)
         return string.Empty + min + ":" + sec;
      else
         return string.Empty + min + ":0" + sec;
   }
   
   /// <summary>
   /// Stops at the first match; DeletePlane below clears every match instead.
   /// </summary>
   public virtual void RemovePlane(GameObject pl)
   {
      for (int i = 0; i < squadron.Length; i++)
      {
         squadronClass s = squadron[i];
         for (int j = 0; j < s.plane.Length; j++)
         {
            if (pl == s.plane[j])
            {
               s.plane[j] = null;
               return;
            }
         }
      }
   }
   
   /// <summary>
   /// Returns the first plane, not the best, whose direction from canonPos has a dot product with
   /// canonDir strictly above dot. The player is checked first when bit 1 of partyFlag is set. With
   /// a unit canonDir, a dot of 0.9 is a cone of about 25.8 degrees.
   /// </summary>
   public virtual GameObject GetPlaneInCone(Vector3 canonPos, Vector3 canonDir, float dot, int partyFlag)
   {
      GameObject g;
      Vector3 dir;
      if (playerPlane && (partyFlag & 1) != 0)
      {
         g = playerPlane;
         dir = Vector3.Normalize(g.transform.position - canonPos);
         if (!(Vector3.Dot(canonDir,dir) <= dot))
         {
            return g;
         }
      }
      for (int i = 0; i < squadron.Length; i++)
      {
         squadronClass s = squadron[i];
         if ((partyFlag & s.party) <= 0)
         {
            continue;
         }
         for (int j = 0; j < s.plane.Length; j++)
         {
            g = s.plane[j];
            if (g != null)
            {
               dir = Vector3.Normalize(g.transform.position - canonPos);
               if (!(Vector3.Dot(canonDir,dir) <= dot))
               {
                  return g;
               }
            }
         }
      }
      return null;
   }
   
   /// <summary>
   /// Picks the squadron plane closest to the cone's axis by raising the threshold to each better
   /// dot it finds; the player plane is never considered.
   /// </summary>
   public virtual GameObject GetBestPlaneInCone(Vector3 canonPos, Vector3 canonDir, float dot, int partyFlag)
   {
      float d = dot;
      GameObject ret = null;
      for (int i = 0; i < squadron.Length; i++)
      {
         squadronClass s = squadron[i];
         if ((partyFlag & s.party) <= 0)
         {
            continue;
         }
         for (int j = 0; j < s.plane.Length; j++)
         {
            GameObject g = s.plane[j];
            if (g != null)
            {
               Vector3 dir = Vector3.Normalize(g.transform.position - canonPos);
               float ndot = Vector3.Dot(canonDir,dir);
               if (!(ndot <= d))
               {
                  d = ndot;
                  ret = g;
               }
            }
         }
      }
      return ret;
   }
   
   /// <summary>
   /// sqrDist is the squared search radius. When bit 1 is set the player is returned outright 30
   /// percent of the time, regardless of distance; otherwise the nearest plane other than me wins.
   /// If the winner has a Targetable, the method returns the result of its GetRandomTargetable
   /// instead.
   /// </summary>
   public virtual GameObject GetNearestPlane(GameObject me, Vector3 pos, float sqrDist, int partyFlag)
   {
      float d = sqrDist;
      GameObject ret = null;
      float f;
      if (playerPlane && (partyFlag & 1) != 0)
      {
         // The integer Range gives 0 to 99, so 30 of the 100 values pass.
         if (UnityEngine.Random.Range(0,100) < 30)
         {
            return playerPlane;
         }
         f = Vector3.SqrMagnitude(pos - playerPlane.transform.position);
         if (!(f >= d))
         {
            d = f;
            ret = playerPlane;
         }
      }
      for (int i = 0; i < squadron.Length; i++)
      {
         squadronClass s = squadron[i];
         if ((partyFlag & s.party) <= 0)
         {
            continue;
         }
         for (int j = 0; j < s.plane.Length; j++)
         {
            GameObject p = s.plane[j];
            if (p != null && p != me)
            {
               f = Vector3.SqrMagnitude(pos - p.transform.position);
               if (!(f >= d))
               {
                  d = f;
                  ret = p;
               }
            }
         }
      }
      if (ret == null)
         return null;
      Targetable t = (Targetable)ret.GetComponent(typeof(Targetable));
      if (t)
         ret = t.GetRandomTargetable();
      return ret;
   }
   
   /// <summary>
   /// Gathers every live plane, other than me, from squadrons that match the party and are marked
   /// protect or destroy, then picks one uniformly at random, or returns null if none qualify.
   /// </summary>
   public virtual GameObject GetQuestPlane(GameObject me, int partyFlag)
   {
      System.Collections.ArrayList planes = new System.Collections.ArrayList();
      for (int i = 0; i < squadron.Length; i++)
      {
         squadronClass s = squadron[i];
         if ((partyFlag & s.party) <= 0)
         {
            continue;
         }
         if (!(s.protect || s.destroy))
         {
            continue;
         }
         for (int j = 0; j < s.plane.Length; j++)
         {
            GameObject p = s.plane[j];
            if (p != null && p != me)
                planes.Add(p);
         }
      }
      if (planes.Count == 0)
         return null;
      GameObject ret = (planes[UnityEngine.Random.Range(0,planes.Count)])as GameObject;
      Targetable t = (Targetable)ret.GetComponent(typeof(Targetable));
      if (t)
         ret = t.GetRandomTargetable();
      return ret;
   }
   
   /// <summary>
   /// Counts planes in destroy squadrons that are not in the Destroyed phase, and caches the result
   /// in planesToDestroy as a side effect.
   /// </summary>
   public virtual int PlanesToDestroy()
   {
      int s = 0;
      for (int i = 0; i < squadron.Length; i++)
      {
         squadronClass sc = squadron[i];
         if (sc.destroy && sc.state != SquadronePhase.Destroyed)
             s += sc.GetPlanesCount();
      }
      planesToDestroy = s;
      return s;
   }
   
   public virtual int PlanesToProtect()
   {
      int s = 0;
      for (int i = 0; i < squadron.Length; i++)
      {
         squadronClass sc = squadron[i];
         if (sc.protect && sc.state != SquadronePhase.Destroyed)
             s += sc.GetPlanesCount();
      }
      planesToProtect = s;
      return s;
   }
   
   /// <summary>
   /// Nearest plane to the player among destroy squadrons, with no party filter. The starting
   /// squared distance of 1e9 limits the search to about 31,623 units, and playerPlane must be set.
   /// </summary>
   public virtual GameObject GetMissionTarget()
   {
      Vector3 position = playerPlane.transform.position;
      float d = 1000000000f;
      GameObject ret = null;
      for (int i = 0; i < squadron.Length; i++)
      {
         squadronClass s = squadron[i];
         if (!s.destroy)
         {
            continue;
         }
         for (int j = 0; j < s.plane.Length; j++)
         {
            GameObject p = s.plane[j];
            if (p != null)
            {
               float m = Vector3.SqrMagnitude(position - p.transform.position);
               if (!(m >= d))
               {
                  d = m;
                  ret = p;
               }
            }
         }
      }
      return ret;
   }
   
   /// <summary>
   /// The steps run in a fixed order each frame: clock, Eliminate timeout, Protect loss, player
   /// death, squadron idling, then the win check. Each end coroutine sets missionEnded before its
   /// first yield, so the checks later in the same frame already see it.
   /// </summary>
   public virtual void Update()
   {
      if (missionEnded)
         return;
      if (missionType == MissionType.Eliminate)
      {
         time -= Time.deltaTime;
         if (time <= 0)
         {
             // At timeout, destroying even one target counts as a win; otherwise the reason is
             // TimeOut.
             if (startTargetCount > PlanesToDestroy())
                StartCoroutine_Auto(EndMission());
             else 
             {
                defeatReason = DefeatReason.TimeOut;
                StartCoroutine_Auto(AbortMission());
             }
         }
      }
      else
         time += Time.deltaTime;
      if (!missionEnded && missionType == MissionType.Protect && PlanesToProtect() == 0)
      {
          defeatReason = DefeatReason.AllyDestroyed;
          StartCoroutine_Auto(AbortMission());
      }
      // Only HP strictly below zero loses, so HP of exactly 0 does not end the mission.
      if (!missionEnded && pPlayerAirplane.HP < 0)
      {
         defeatReason = DefeatReason.Killed;
         StartCoroutine_Auto(AbortMission());
      }
      for (int i = 0; i < squadron.Length; i++)
      {
         squadron[i].Idle();
      }
      // No destroy targets left ends the mission as a win in any mission type, unless it was
      // already decided in this frame.
      if (missionEnded || PlanesToDestroy() > 0)
         return;
      StartCoroutine_Auto(EndMission());
   }
   
   public virtual void CalculateStars()
   {
      // Missions 3 and 19 use their own scoring, and every other mission is scored from time.
      int missionIndex = PlayerPrefs.GetInt("MissionIndex",0);
      if (missionIndex == 3)
      {
         // For example, 65 percent HP gives 2 stars.
         float p = MissionBomber.instance.GetHPPercent();
         if (p >= 0.8f)
            stars = 3;
         else if (p >= 0.5f)
            stars = 2;
         else if (p >= 0.3f)
            stars = 1;
         else 
            stars = 0;
      }
      else if (missionIndex == 19)
      {
         int s = MissionZeppelin.instance.GetPartsLeft();
         // For example, 4 parts left gives 3 stars, and 0 or 1 part gives none.
         stars = Mathf.Max(s - 1,0);
      }
      else
      {
         int i;
         // One star for each threshold the elapsed time does not exceed; with thresholds 60, 90
         // and 120 and a time of 95, only 120 qualifies, so 1 star.
         if (missionType == MissionType.Destroy || missionType == MissionType.Protect)
         {
            stars = 0;
            for (i = 0; i < 3; i++)
            {
               if (!(time > starTimes[i]))
                  stars++;
            }
         }
         else if (missionType == MissionType.Eliminate)
         {
            // Here time is the time remaining, so the early win in Update can leave some. With
            // thresholds 10, 20 and 40 and 30 seconds left, it earns 2 stars.
            stars = 0;
            for (i = 0; i < 3; i++)
            {
               if (!(time < starTimes[i]))
                  stars++;
            }
         }
      }
      Debug.Log("Stars: " + stars);
   }
   
   public virtual IEnumerator AbortMission()
   {
      // In 3D mode the mission fades straight back to the hangar with no failed screen; otherwise
      // it waits 0.4 seconds, pauses and shows the failed screen.
      missionEnded = true;
      if (Settings.mode3D)
      {
         ((FadeInOut)gameObject.GetComponent(typeof(FadeInOut))).FadeOut(1.1f);
         StartCoroutine_Auto(SceneLoader.Load("hangar",1));
      }
      else
      {
         yield return new WaitForSeconds(0.4f);
         Settings.pause = true;
         DisplayScreen(ScreenType.MissionFailed);
      }
   }
   
   public virtual IEnumerator EndMission()
   {
      // Resets the time scale so the 4-second wait below runs at normal speed; WaitForSeconds uses
      // scaled time.
      Time.timeScale = 1;
      missionEnded = true;
      CalculateStars();
      Settings.EndMission();
      if (Settings.mode3D)
      {
         yield return new WaitForSeconds(4);
         ((FadeInOut)gameObject.GetComponent(typeof(FadeInOut))).FadeOut(1.1f);
         StartCoroutine_Auto(SceneLoader.Load("hangar",1f));
      }
      else
      {
         yield return new WaitForSeconds(4f);
         Settings.pause = true;
         DisplayScreen(ScreenType.MissionComplete);
      }
   }
   
   /// <summary>
   /// Reparents the instance under the GUI root and reapplies the prefab's world position, rotation
   /// and scale as local values, so its layout is measured from the GUI root.
   /// </summary>
   public virtual void DisplayEndScreen(GameObject screen)
   {
      Vector3 pos = screen.transform.position;
      Quaternion rot = screen.transform.rotation;
      Vector3 scale = screen.transform.localScale;
      screen.transform.parent = GUI2D.instance.transform;
      screen.transform.localPosition = pos;
      screen.transform.localRotation = rot;
      screen.transform.localScale = scale;
   }
   
   public virtual void DisplayScreen(ScreenType type)
   {
      // Only one quick message exists at a time. End screens are not stored in quickMessage, so a
      // later message does not remove them.
      if (quickMessage != null)
         UnityEngine.Object.Destroy(quickMessage);
      QuickMessageWindow s = null;
      switch (type)
      {
      case ScreenType.MissionComplete:
         GlobalAudio.instance.Play(SOUND_ID.MISSION_COMPLETE);
         DisplayEndScreen((GameObject)UnityEngine.Object.Instantiate(Resources.Load("MissionCompleteScreen")));
         HideIconsGUI();
         break;
      case ScreenType.MissionFailed:
         GlobalAudio.instance.Play(SOUND_ID.MISSION_FAILED);
         DisplayEndScreen((GameObject)UnityEngine.Object.Instantiate(Resources.Load("MissionFailedScreen")));
         HideIconsGUI();
         break;
      case ScreenType.MissionObjectives:
         // The objectives stay up 3 seconds; every other quick message stays 2.
         quickMessage = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("QuickMessage"));
         DisplayEndScreen(quickMessage);
         s = (QuickMessageWindow)quickMessage.GetComponent(typeof(QuickMessageWindow));
         string text = LevelConfig.GetObjectives();
         s.SetText(LevelConfig.RemoveEnters(text),3f);
         break;
      case ScreenType.AllyDown:
         quickMessage = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("QuickMessage"));
         DisplayEndScreen(quickMessage);
         s = (QuickMessageWindow)quickMessage.GetComponent(typeof(QuickMessageWindow));
         s.SetText("Ally down!",2f);
         break;
      case ScreenType.EnemyDown:
         quickMessage = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("QuickMessage"));
         DisplayEndScreen(quickMessage);
         s = (QuickMessageWindow)quickMessage.GetComponent(typeof(QuickMessageWindow));
         s.SetText("Enemy down!",2f);
         break;
      case ScreenType.NextWave:
         quickMessage = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("QuickMessage"));
         DisplayEndScreen(quickMessage);
         s = (QuickMessageWindow)quickMessage.GetComponent(typeof(QuickMessageWindow));
         s.SetText("Next wave is comming",2f);
         break;
      case ScreenType.Achievement:
         quickMessage = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("QuickMessage"));
         DisplayEndScreen(quickMessage);
         s = (QuickMessageWindow)quickMessage.GetComponent(typeof(QuickMessageWindow));
         s.SetText("Trophie unlocked!",2f);
         break;
      }
   }
   
   /// <summary>
   /// Replaces any current quick message with the given text for 2 seconds.
   /// </summary>
   public virtual void DisplayMessage(string msgText)
   {
      if (quickMessage != null)
         UnityEngine.Object.Destroy(quickMessage);
      QuickMessageWindow s = null;
      quickMessage = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("QuickMessage"));
      DisplayEndScreen(quickMessage);
      s = (QuickMessageWindow)quickMessage.GetComponent(typeof(QuickMessageWindow));
      s.SetText(msgText,2f);
   }
   
   public virtual void HideIconsGUI()
   {
      GUI2D.instance.hidable.SetActive(false);
      // SendMessage requires a receiver by default, so the Player needs a TurnOffFlash method.
      GameObject.Find("Player").SendMessage("TurnOffFlash");
   }
   
   /// <summary>
   /// Also reachable from the component's context menu in the editor; spawns every squadron still
   /// in the Waiting phase.
   /// </summary>
   [ContextMenu("CallWaitingSquad")]
   public virtual void CallWaitingSquad()
   {
      for (int i = 0; i < squadron.Length; i++)
      {
         if (squadron[i].state == SquadronePhase.Waiting)
            squadron[i].Spawn();
      }
   }
   
   public static void TurnAllSounds(bool on)
   {
      AudioSource a, b;
      if (!on)
      {
         // Snapshots every AudioSource in the scene and stops the looping ones not tagged Music;
         // sources created after this are not restarted later.
         loopedAudio = (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource));
         for (int i = 0; i < loopedAudio.Length; i++)
         {
            a = loopedAudio[i];
            if (!a.loop)
            {
               continue;
            }
            if (a.gameObject.tag == "Music")
            {
               continue;
            }
            a.Stop();
         }
      }
      else
      {
         for (int j = 0; j < loopedAudio.Length; j++)
         {
            b = loopedAudio[j];
            if (!b.loop)
            {
               continue;
            }
            if (b.gameObject.tag == "Music")
            {
               continue;
            }
            b.Play();
         }
      }
   }
   
   /// <summary>
   /// Clears every slot holding the plane, in all squadrons, unlike RemovePlane, which stops at the
   /// first.
   /// </summary>
   public virtual void DeletePlane(GameObject plane)
   {
      for (int i = 0; i < squadron.Length; i++)
      {
         for (int j = 0; j < (squadron[i].plane).Length; j ++)
         {
            if (squadron[i].plane[j] == plane)
               squadron[i].plane[j] = null;
         }
      }
   }
   
}
