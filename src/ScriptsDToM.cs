/*
 * Unity components for a flight game, each attached to scene objects and driven by Unity's Awake,
 * Start, Update, LateUpdate, OnGUI and coroutine callbacks. They share state through the static
 * Settings fields (mode3D, gameMode, pause), through PlayerPrefs keys such as MissionIndex and
 * PlaneIndex, and through the scene object named "Player". LoadPlayer creates that object in
 * Awake, and FollowPlayer, LOD and LODGround look it up in Start. Force2DMode and ForceGameMode
 * write Settings in Awake, so components that check it in Start, such as HideIn2D, HideIn3D and
 * FlightCamera2D, see the forced values. Missiles report hits by SendMessage, which HitCollider
 * relays to a parent object, and LevelConfig lazily loads mission names and descriptions from an
 * XML resource into a singleton.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

#pragma warning disable 1591, 0114, 0108, 0162, 0219, 0618
[Serializable]
public class DirtManager : MonoBehaviour
{
    public GameObject prefab;

    /// <summary>
    /// Single clone of prefab, created in Start and then moved by Idle for as long as the component
    /// lives.
    /// </summary>
    private GameObject dirt;

    public DirtManager()
    {
    }

    public virtual void Start()
    {
        // Must run before the coroutine starts, because Idle uses dirt on its first pass.
        dirt = (GameObject)UnityEngine.Object.Instantiate(prefab, transform.position, transform.rotation);
        StartCoroutine(Idle());
    }

    public IEnumerator Idle()
    {
        while (true)
        {
            // Places the clone 3 units ahead of this object, then adds jitter along world axes
            // rather than local ones: x within ±0.3 and y between 0.9 and 1.2. The clone hovers
            // about a unit above that forward point and jumps to a new spot every 0.3 seconds.
            dirt.transform.position = transform.position + transform.forward * 3 + new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(0.9f, 1.2f), 0);
            yield return new WaitForSeconds(0.3f);
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class DisableRendererOnClick : MonoBehaviour
{
    public DisableRendererOnClick()
    {
    }

    public virtual void OnMouseDown()
    {
        // OnMouseDown only fires for objects with a collider; hiding the renderer leaves the
        // object and its collider in place, so it can still be clicked.
        renderer.enabled = false;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class EngineSound : MonoBehaviour
{
    public AudioSource audioS;

    public Airplane airplane;

    public EngineSound()
    {
    }

    public virtual void Start()
    {
        // Both components are looked up once and used every frame by Update, so they must sit on
        // this same GameObject.
        audioS = (AudioSource)GetComponent(typeof(AudioSource));
        airplane = (Airplane)GetComponent(typeof(Airplane));
    }

    public virtual void Update()
    {
        // Maps the airplane's speed percent linearly onto pitch: 0 gives 0.7, 0.5 gives 1.05 and 1
        // gives 1.4.
        audioS.pitch = 0.7f + airplane.GetSpeedPercent() * 0.7f;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class FPS : MonoBehaviour
{
    /// <summary>
    /// Seconds over which frame rates are averaged before the label text is refreshed.
    /// </summary>
    public float updateInterval;

    /// <summary>
    /// Sum of the per-frame rates, each timeScale / deltaTime, since the last refresh.
    /// </summary>
    private float accum;

    private int frames;

    private float timeleft;

    private string text;

    public FPS()
    {
        updateInterval = 0.5f;
    }

    public virtual void Start()
    {
        this.timeleft = this.updateInterval;
    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        // Scaling by timeScale measures the rate against game time; at timeScale 1, a frame of
        // 1/60 second adds 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        // Example: 30 frames of 1/60 s at timeScale 1 give accum 1800 and frames 30, so the label
        // shows "60.00" after about 0.5 s. All three counters are reset together so the next
        // window starts from zero.
        if (timeleft <= 0)
        {
            text = 
                RuntimeServices.op_Addition(string.Empty, (accum / frames).ToString("f2"));
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }

    public virtual void OnGUI()
    {
        Rect r = new Rect(10, 10, 100, 30);
        // text stays unset until the first interval has elapsed.
        GUI.Label(r, text);
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class FadeInOut : MonoBehaviour
{
    /// <summary>
    /// One-pixel texture that is recolored on every GUI pass and stretched over the whole screen.
    /// </summary>
    private Texture2D theTexture;

    private float StartTime;

    private float duration;

    private Color color;

    private bool isActive;

    private bool fadeIn;

    public FadeInOut()
    {
        // Initial value only; FadeOut overwrites StartTime before isActive can become true.
        StartTime = -2;
    }

    public virtual void Start()
    {
        this.theTexture = new Texture2D(1, 1);
    }

    /// <summary>
    /// Reuses FadeOut to reset the timer, color and isActive, then sets fadeIn afterwards because
    /// FadeOut clears it; swapping the two lines would always fade out.
    /// </summary>
    public virtual void FadeIn(float dur)
    {
        FadeOut(dur);
        fadeIn = true;
    }

    /// <summary>
    /// Starts a fade to black in which alpha climbs from 0 to 1 over dur seconds.
    /// </summary>
    public virtual void FadeOut(float dur)
    {
        StartTime = Time.time;
        duration = dur;
        color = Color.black;
        isActive = true;
        fadeIn = false;
    }

    public virtual void OnGUI()
    {
        if (isActive)
        {
            // Once the duration has passed nothing more is drawn, so after a fade-out finishes the
            // black cover disappears.
            if (Time.time - StartTime > duration)
            {
                isActive = false;
            }
            else
            {
                // Alpha runs from 1 to 0 when fading in and from 0 to 1 otherwise. Example: with
                // dur 2 and 0.5 s elapsed, t is 0.25, so alpha is 0.75 when fading in or 0.25 when
                // fading out.
                if (fadeIn)
                    color.a = Mathf.Lerp(1f, 0, (Time.time - StartTime) / duration);
                else
                    color.a = Mathf.Lerp(0, 1f, (Time.time - StartTime) / duration);
                // Apply uploads the changed pixel; without it the texture would be drawn in its
                // previous color.
                this.theTexture.SetPixel(0, 0, color);
                this.theTexture.Apply();
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), theTexture);
            }
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class FakeReceiver_SetParty : MonoBehaviour
{
    public FakeReceiver_SetParty()
    {
    }

    /// <summary>
    /// Empty handler, so SetParty messages sent to this object reach a receiver and do nothing.
    /// </summary>
    public virtual void SetParty(int i)
    {
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class FastForward : MonoBehaviour
{
    public float timeSpeed;

    private bool speededUp;

    public FastForward()
    {
        timeSpeed = 5f;
    }

    public virtual void Update()
    {
        // Each F press toggles between normal speed and timeSpeed; the default of 5 runs the game
        // five times faster.
        if (Input.GetKeyDown(KeyCode.F))
        {
            speededUp = !speededUp;
            Time.timeScale = (!speededUp ? 1f : timeSpeed);
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class FlashScreen : MonoBehaviour
{
    private Texture2D theTexture;

    private float StartTime;

    private float duration;

    private Color color;

    private bool isActive;

    public FlashScreen()
    {
        StartTime = -2;
    }

    public virtual void Start()
    {
        this.theTexture = new Texture2D(1, 1);
    }

    public virtual void FlashWhite(float dur)
    {
        // Flash only sets timing, so each colored variant assigns color after calling it; calling
        // Flash directly reuses the last color.
        Flash(dur);
        color = Color.white;
    }

    public virtual void FlashRed(float dur)
    {
        Flash(dur);
        color = Color.red;
    }

    public virtual void FlashGreen(float dur)
    {
        Flash(dur);
        color = Color.green;
    }

    public virtual void FlashYellow(float dur)
    {
        Flash(dur);
        color = Color.yellow;
    }

    public virtual void Flash(float dur)
    {
        StartTime = Time.time;
        duration = dur;
        isActive = true;
    }

    /// <summary>
    /// Hides the overlay at once, whatever duration remains.
    /// </summary>
    public virtual void TurnOffFlash()
    {
        isActive = false;
    }

    public virtual void OnGUI()
    {
        if (isActive)
        {
            // The pass that finds the flash expired still draws once more, but Lerp clamps t to 1,
            // so that last frame has alpha 0.
            if (Time.time - StartTime > duration)
                isActive = false;
            // Alpha fades from 0.6 to 0 over the duration, so a flash never fully hides the scene.
            color.a = Mathf.Lerp(0.6f, 0, (Time.time - StartTime) / duration);
            this.theTexture.SetPixel(0, 0, color);
            this.theTexture.Apply();
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), theTexture);
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class FlightCamera2D : MonoBehaviour
{
    public Transform plane;

    public FlightCamera2D()
    {
    }

    public virtual void Start()
    {
        // In 3D mode the component removes itself and leaves the camera untouched.
        if (Settings.mode3D)
            UnityEngine.Object.Destroy(this);
    }

    public virtual void LateUpdate()
    {
        // The dot of world up with the plane's right axis measures roll, from -1 to 1. The
        // camera's z and y angles are set to -15 times that value, and x to -15 times the nose's
        // upward component, so each tilt stays within ±15 degrees.
        float z = Vector3.Dot(Vector3.up, plane.right);
        Vector3 angles = transform.localEulerAngles;
        angles.z = -15 * z;
        transform.localEulerAngles = angles;
        angles = transform.localEulerAngles;
        angles.y = -15 * z;
        transform.localEulerAngles = angles;
        z = Vector3.Dot(Vector3.up, plane.forward);
        angles = transform.localEulerAngles;
        angles.x = -15 * z;
        transform.localEulerAngles = angles;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class FlyPlayer : MonoBehaviour
{
    public Transform pHead;

    public Transform pPlane;

    public Transform pDirectionHorizontal;

    public Transform pSpeedMeter;

    /// <summary>
    /// Multiplier on speed that sets how many world units per second the player travels.
    /// </summary>
    public float constSpeed;

    private bool rotateShip;

    public float speed;

    public AudioSource audioS;

    public bool pullUp;

    public FlyPlayer()
    {
        // Steering starts enabled; speed starts at 0.66, but LateUpdate overwrites it on its first
        // run.
        rotateShip = true;
        speed = 0.66f;
    }

    public virtual void Start()
    {
        audioS = (AudioSource)GetComponent(typeof(AudioSource));
    }

    public virtual void LateUpdate()
    {
        float angle;
        float z;
        // Pushes the player back up to y = 10 whenever a frame starts below that height.
        if (transform.position.y < 10f)
        {
            Vector3 position = transform.position;
            position.y = 10f;
            transform.position = position;
        }
        // Speed depends on pitch alone: level flight gives 1, a straight dive (forward pointing
        // down) gives 1.9 and a straight climb gives 0.1.
        speed = (1f - Vector3.Dot(Vector3.up, pPlane.forward) * 0.9f);
        audioS.pitch = 0.7f + speed * 0.7f;
        Vector3 needle = pSpeedMeter.localEulerAngles;
        // The speed meter needle turns -50 degrees per unit of speed, so level flight points it at
        // -50.
        needle.z = -speed * 50f;
        pSpeedMeter.localEulerAngles = needle;
        // Moves along the plane's nose; for example, speed 1 with constSpeed 100 covers 100 units
        // per second.
        transform.position = transform.position + pPlane.forward * speed * constSpeed * Time.deltaTime;
        // Hysteresis on how closely the head's look direction matches the plane's nose. Steering
        // turns on above 0.9 and off below 0.7, and between those values the previous state holds,
        // so it does not flicker around a single threshold.
        angle = Vector3.Dot(pHead.forward, pPlane.forward);
        if (angle > 0.9f)
            rotateShip = true;
        else if (angle < 0.7f)
            rotateShip = false;
        // Base turn rate of 90 degrees per second, scaled below by each alignment dot product.
        z = Time.deltaTime * 90f;
        if (rotateShip)
        {
            // Rolls and pitches the plane by how far the head's right and forward axes lean into
            // the plane's up axis, so the plane follows the head's tilt and gaze.
            angle = Vector3.Dot(pHead.right, pPlane.up);
            pPlane.Rotate(0f, 0f, angle * z);
            angle = Vector3.Dot(pHead.forward, pPlane.up);
            pPlane.Rotate((-angle * z), 0f, 0f);
        }
        // Runs even when steering is off. Any bank, meaning the right axis tilted toward world up,
        // also yaws the plane about world up, turning it toward the lowered wing.
        angle = Vector3.Dot(pPlane.right, Vector3.up);
        pPlane.Rotate(0f, (-angle * z), 0f, Space.World);
        // Copies only the plane's yaw to pDirectionHorizontal and keeps its own pitch and roll.
        Vector3 heading = pDirectionHorizontal.eulerAngles;
        heading.y = pPlane.eulerAngles.y;
        pDirectionHorizontal.eulerAngles = heading;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class FollowPlayer : MonoBehaviour
{
    private GameObject pPlayer;

    public FollowPlayer()
    {
    }

    public virtual void Start()
    {
        // Looked up once by name; if no object named "Player" exists at Start, Update does
        // nothing.
        pPlayer = GameObject.Find("Player");
    }

    public virtual void Update()
    {
        // Unity's object truth test is also false once the player object has been destroyed.
        if (pPlayer)
            transform.position = pPlayer.transform.position;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class Force2DMode : MonoBehaviour
{
    public bool mode3d;

    public Force2DMode()
    {
        mode3d = true;
    }

    public virtual void Awake()
    {
        // Runs in Awake so components that read Settings.mode3D in Start see the forced value.
        Settings.mode3D = mode3d;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class ForceGameMode : MonoBehaviour
{
    public GameMode mode;

    public ForceGameMode()
    {
    }

    public virtual void Awake()
    {
        // Uses the same Awake timing as Force2DMode, here for Settings.gameMode.
        Settings.gameMode = mode;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class HUD : MonoBehaviour
{
    private TextMesh text;

    public HUD()
    {
    }

    public virtual void Start()
    {
        // Parenting to the main camera keeps the text 1.8 units up and 4 units in front of it
        // wherever the camera moves.
        transform.parent = Camera.main.transform;
        transform.localPosition = new Vector3(0, 1.8f, 4);
        text = (TextMesh)GetComponent(typeof(TextMesh));
        // Placeholder shown until the coroutine's first refresh one second later.
        text.text = "hud_on";
        StartCoroutine(Idle());
    }

    public IEnumerator Idle()
    {
        while (true)
        {
            // Waits first, then rebuilds the text every second as three lines for controls, clouds
            // and volume.
            yield return new WaitForSeconds(1f);
            text.text = 
                RuntimeServices.op_Addition("Controls: ", Settings.controls);
            text.text = 
                RuntimeServices.op_Addition(text.text, 
                    RuntimeServices.op_Addition("\nClouds: ", Settings.clouds));
            text.text = 
                RuntimeServices.op_Addition(text.text, 
                    RuntimeServices.op_Addition("\nVolume: ", Settings.volume));
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class HideIn2D : MonoBehaviour
{
    public HideIn2D()
    {
    }

    public virtual void Start()
    {
        // In 3D mode only this component is removed, so the object stays; in 2D mode the whole
        // object is destroyed.
        if (Settings.mode3D)
            UnityEngine.Object.Destroy(this);
        else
            UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class HideIn3D : MonoBehaviour
{
    public HideIn3D()
    {
    }

    public virtual void Start()
    {
        // The reverse of HideIn2D: the object is destroyed in 3D mode and kept, minus this
        // component, in 2D mode.
        if (Settings.mode3D)
            UnityEngine.Object.Destroy(gameObject);
        else
            UnityEngine.Object.Destroy(this);
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class HitCollider : MonoBehaviour
{
    public GameObject pParent;

    public GameObject smoke;

    private GameObject mysmoke;

    public HitCollider()
    {
    }

    public virtual void Start()
    {
        // Without a parent the relays below would have no target, so the component removes itself.
        if (pParent == null)
            UnityEngine.Object.Destroy(this);
    }

    /// <summary>
    /// Relays a player missile hit to pParent and spawns one smoke effect as a child of this
    /// collider; once mysmoke is set, later hits add no more smoke.
    /// </summary>
    public virtual void HitByPlayer(Missile missile)
    {
        pParent.SendMessage("HitByPlayer", missile);
        if (!mysmoke && smoke)
        {
            mysmoke = (GameObject)UnityEngine.Object.Instantiate(smoke, transform.position, transform.rotation);
            mysmoke.transform.parent = transform;
        }
    }

    /// <summary>
    /// Same as HitByPlayer, for missiles not fired by the player.
    /// </summary>
    public virtual void Hit(Missile missile)
    {
        pParent.SendMessage("Hit", missile);
        if (!mysmoke && smoke)
        {
            mysmoke = (GameObject)UnityEngine.Object.Instantiate(smoke, transform.position, transform.rotation);
            mysmoke.transform.parent = transform;
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LOD : MonoBehaviour
{
    /// <summary>
    /// gk[0] is active while the player is within distance and gk[1] while farther away; any
    /// further elements are ignored.
    /// </summary>
    public GameObject[] gk;

    public Transform pCamera;

    /// <summary>
    /// Base switch distance for a screen 1200 pixels wide; Start scales it to the screen width and
    /// stores its square.
    /// </summary>
    public float distance;

    public LOD()
    {
        distance = 200;
    }

    public virtual void Start()
    {
        // Fewer than two entries cannot be switched, so the component removes itself.
        if (gk.Length < 2)
            UnityEngine.Object.Destroy(this);
        else
        {
            // Example: on a 1920-pixel screen, 200 becomes 320 and is stored as 102400, so it can
            // be compared with squared distances without a square root.
            distance *= Screen.width / 1200f;
            distance *= distance;
            StartCoroutine(UpdateLOD());
            // StartCoroutine runs UpdateLOD's first pass before this assignment, so unless pCamera
            // was set in the inspector, that pass switches nothing.
            pCamera = GameObject.Find("Player").transform;
        }
    }

    public IEnumerator UpdateLOD()
    {
        // Each instance picks its own interval once, between 0.8 and 0.9 seconds, so instances
        // drift out of step instead of all switching on the same frames.
        float wait = UnityEngine.Random.Range(0.8f, 0.9f);
        while (true)
        {
            if (pCamera)
            {
                // Compares squared distances, matching the squared threshold from Start.
                if (Vector3.SqrMagnitude(pCamera.position - transform.position) > distance)
                {
                    gk[0].SetActive(false);
                    gk[1].SetActive(true);
                }
                else
                {
                    gk[1].SetActive(false);
                    gk[0].SetActive(true);
                }
            }
            yield return new WaitForSeconds(wait);
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LODGround : MonoBehaviour
{
    /// <summary>
    /// LOD[0] is shown near the player and LOD[1] far away; each entry is null-checked before use,
    /// so a missing entry is skipped.
    /// </summary>
    public GameObject[] LOD;

    public Transform pCamera;

    private float distance;

    public LODGround()
    {
        // Base distance of 1500, scaled and squared in Start the same way as in LOD.
        distance = 1500;
    }

    public virtual void Start()
    {
        if (this.LOD.Length < 2)
            UnityEngine.Object.Destroy(this);
        else
        {
            distance *= Screen.width / 1200f;
            distance *= distance;
            StartCoroutine(UpdateLOD());
            pCamera = GameObject.Find("Player").transform;
            // A random yaw, chosen once, varies the orientation of each ground piece.
            transform.Rotate(Vector3.up, UnityEngine.Random.Range(0f, 360f));
        }
    }

    public IEnumerator UpdateLOD()
    {
        float wait = UnityEngine.Random.Range(0.8f, 0.9f);
        while (true)
        {
            if (pCamera)
            {
                if (Vector3.SqrMagnitude(pCamera.position - transform.position) > distance)
                {
                    // Hides one level before showing the other.
                    if (this.LOD[0])
                        this.LOD[0].SetActive(false);
                    if (this.LOD[1])
                        this.LOD[1].SetActive(true);
                }
                else
                {
                    if (this.LOD[1])
                        this.LOD[1].SetActive(false);
                    if (this.LOD[0])
                        this.LOD[0].SetActive(true);
                }
            }
            yield return new WaitForSeconds(wait);
        }
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LampaRuchoma : MonoBehaviour
{
    public LampaRuchoma()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Vector3 angles = transform.eulerAngles;
        // Swings the x angle as a sine of game time, between -11 and 11 degrees with a period of
        // about 6.28 seconds; y and z are kept.
        angles.x = 11 * Mathf.Sin(Time.time);
        transform.eulerAngles = angles;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LevelConfig
{
    /// <summary>
    /// Shared instance, created on the first call to Instance(); GetObjectives goes through it.
    /// </summary>
    [NonSerialized]
    public static LevelConfig instance;

    /// <summary>
    /// Maps each level's name attribute to its LevelConfigParam.
    /// </summary>
    private Hashtable levels;

    public LevelConfig()
    {
        levels = new Hashtable();
        ReadXML();
    }

    public static LevelConfig Instance()
    {
        // The first call builds the instance, which reads the XML in its constructor; later calls
        // return the same object.
        if (RuntimeServices.EqualityOperator(instance, null))
            instance = new LevelConfig();
        return instance;
    }

    public virtual void ReadXML()
    {
        var doc = new System.Xml.XmlDocument();
        // With no resolver, the parser does not fetch external resources that the XML references.
        doc.XmlResolver = null;
        // Reads the text asset at the Resources path Config/Levels.
        var textFile = Resources.Load("Config/Levels") as TextAsset;
        doc.LoadXml(textFile.text);
        // Reads every element named level anywhere in the document, whatever its parent.
        var nodes = doc.GetElementsByTagName("level");
        System.Xml.XmlNode node;
        var enumerator = UnityRuntimeServices.GetEnumerator(nodes);
        while (enumerator.MoveNext())
        {
            var current = enumerator.Current;
            if (!(current is System.Xml.XmlNode))
                current = RuntimeServices.Coerce(current, typeof (System.Xml.XmlNode));
            node = ((System.Xml.XmlNode) (current));
            // Keys by the name attribute; a later level with the same name replaces the earlier
            // one.
            levels[node.Attributes["name"].Value] = new LevelConfigParam(node);
            UnityRuntimeServices.Update(enumerator, node);
        }
    }

    public virtual LevelConfigParam GetLevel(int index)
    {
        // The index is zero-based: index 0 looks up "mission1" and index 4 looks up "mission5".
        return GetLevel(
            RuntimeServices.op_Addition("mission", index + 1));
    }

    public virtual LevelConfigParam GetLevel(string name)
    {
        // Returns null when no level has that name, because a Hashtable lookup of a missing key
        // yields null.
        return levels[name] as LevelConfigParam;
    }

    public static string GetObjectives()
    {
        // Uses the stored MissionIndex, 0 if unset, so with nothing stored it returns the desc of
        // "mission1".
        return Instance(
            ).GetLevel(PlayerPrefs.GetInt("MissionIndex", 0)).
            desc;
    }

    public static string RemoveEnters(string text)
    {
        // Replaces only "\n"; other line-break characters are kept.
        return text.Replace("\n", " ");
    }
}

[Serializable]
public class LevelConfigParam
{
    public string name;

    public string desc;

    public LevelConfigParam(System.Xml.XmlNode node)
    {
        // These defaults are replaced at once by the node's name and desc attributes.
        name = "mission1";
        desc = "Learn to play!";
        name = node.Attributes["name"].Value;
        desc = node.Attributes["desc"].Value;
    }
}

[Serializable]
public class LevelConfigTest : MonoBehaviour
{
    public LevelConfigParam[] missions;

    public LevelConfigTest()
    {
    }

    public virtual void Start()
    {
        // Fills 20 slots for missions 1 to 20; any mission missing from the XML leaves its slot
        // null.
        missions = new LevelConfigParam[20];
        for (int i = 0; i < 20; ++i)
            missions[i] = LevelConfig.Instance().GetLevel(i);
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LoadMissionSettings : MonoBehaviour
{
    public LoadMissionSettings()
    {
    }

    public virtual void Awake()
    {
        // MissionIndex is zero-based, so index 0 loads "MissionSettings/Mission1". The clone is
        // the mission's scripts object that MissionTarget, AICannonFront and MissionObjectives find.
        UnityEngine.Object.Instantiate(Resources.Load(
                RuntimeServices.op_Addition("MissionSettings/Mission", 
                    PlayerPrefs.GetInt("MissionIndex", 0) + 1))).name = "Scripts";
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LoadPlayer : MonoBehaviour
{
    [NonSerialized]
    public static GameObject playerGO;

    public LoadPlayer()
    {
    }

    public virtual void Awake()
    {
        // PlaneIndex is zero-based in PlayerPrefs while prefab names start at 1, so with no stored
        // index the prefab is "Player1".
        var i = 1;
        if (PlayerPrefs.HasKey("PlaneIndex"))
            i = PlayerPrefs.GetInt("PlaneIndex") + 1;
        // An existing object named "Player" is reused, and nothing is spawned.
        UnityEngine.GameObject player = GameObject.Find("Player");
        if (player == null)
        {
            var planeName = RuntimeServices.op_Addition("Player", i);
            // In 2D mode, a resource with a "_2D" suffix, such as "Player2_2D", is preferred when
            // it exists; otherwise the plain prefab is used.
            if (!Settings.mode3D && Resources.Load(
                        RuntimeServices.op_Addition(planeName, "_2D")) != 
                    null)
                planeName = RuntimeServices.op_Addition(planeName, "_2D");
            Debug.Log(RuntimeServices.op_Addition("Player: ", planeName));
            // Spawned at (0, 200, -500) facing world forward, unless a PlayerStart object supplies
            // the position and rotation below.
            player = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(planeName), 
                new Vector3(0, 200, -500), 
                Quaternion.identity);
            // Renamed so that lookups by the name "Player" find the clone.
            player.name = "Player";
            var po = GameObject.Find("PlayerStart");
            if (po)
            {
                player.transform.position = po.transform.position;
                player.transform.rotation = po.transform.rotation;
            }
        }
        // Publishes the player in a static field, after which the component removes itself because
        // its work is done.
        playerGO = player;
        UnityEngine.Object.Destroy(this);
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LoadSceneAftertime : MonoBehaviour
{
    public float delay;

    public string scene;

    public LoadSceneAftertime()
    {
        delay = 5f;
    }

    /// <summary>
    /// Start runs as a coroutine: it waits delay seconds, 5 by default, then begins loading scene.
    /// </summary>
    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(SceneLoader.Load(scene, 0));
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LoadingScene : MonoBehaviour
{
    public string scene;

    public LoadingScene()
    {
        scene = string.Empty;
    }

    public virtual IEnumerator Start()
    {
        // An empty scene field falls back to SceneLoader.sceneToLoad, and the load below makes the
        // same choice.
        Debug.Log(RuntimeServices.op_Addition("Loadfing Scene :", 
                (Extensions.get_length(scene) == 0 ? 
                    SceneLoader.sceneToLoad : scene)));
        // Three-second pause before the asynchronous load begins.
        yield return new WaitForSeconds(3f);
        AsyncOperation asyncOperation = Application.LoadLevelAsync(
                (Extensions.get_length(scene) == 0 ? 
                    SceneLoader.sceneToLoad : scene));
        // Yielding the operation keeps the coroutine alive until loading finishes.
        yield return asyncOperation;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LoadingSceneButton : MonoBehaviour
{
    public string scene;

    public LoadingSceneButton()
    {
    }

    public virtual void OnMouseDown()
    {
        // OnMouseDown needs a collider on this object; each click starts a new load of scene.
        StartCoroutine(SceneLoader.Load(scene, 0));
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class LockPlane : MonoBehaviour
{
    public int no;

    public LockPlane()
    {
    }

    public virtual void Start()
    {
        // no is one-based while the key is zero-based: no = 3 checks "PlaneUnlocked2", and if that
        // key exists the object is destroyed.
        if (PlayerPrefs.HasKey(RuntimeServices.op_Addition("PlaneUnlocked", no - 1)))
            UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class MaterialOffset : MonoBehaviour
{
    /// <summary>
    /// x and y give the grid's columns and rows, and z gives the tile index counted along rows from
    /// the top left; aTile does the same for _AlphaTex.
    /// </summary>
    public Vector3 tile;

    public Vector3 aTile;

    public MaterialOffset()
    {
        tile = new Vector3(2, 2, 0);
        aTile = new Vector3(2, 2, 0);
    }

    public virtual void Start()
    {
        Calculate();
    }

    public virtual void Calculate()
    {
        int index = (int)tile.z;
        float sizeX = 1f / tile.x;
        float sizeY = 1f / tile.y;
        // Example with a 2 by 2 grid: index 3 gives size 0.5, x offset 0.5 * (3 % 2) = 0.5 and y
        // offset 1 - 0.5 * (1 + 1) = 0, which is the bottom-right tile. Index 0 gives (0, 0.5),
        // the top-left tile.
        Vector2 offset = 
            new Vector2(sizeX * (index % tile.x), 
                1 - sizeY * (1 + Mathf.Floor(index / tile.x)));
        // sharedMaterial is the material asset used by every renderer that references it, so the
        // offset and scale change on all of them, not just this object.
        renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
        renderer.sharedMaterial.SetTextureScale("_MainTex", 
            new Vector2(sizeX, sizeY));
        index = (int)aTile.z;
        sizeX = 1f / aTile.x;
        sizeY = 1f / aTile.y;
        offset = 
            new Vector2(sizeX * (index % aTile.x), 
                1 - sizeY * (1 + Mathf.Floor(index / aTile.x)));
        renderer.sharedMaterial.SetTextureOffset("_AlphaTex", offset);
        renderer.sharedMaterial.SetTextureScale("_AlphaTex", 
            new Vector2(sizeX, sizeY));
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class Missile : MonoBehaviour
{
    /// <summary>
    /// True for missiles fired by the player; such missiles ignore SetTarget and report their hits
    /// as HitByPlayer.
    /// </summary>
    public bool player;

    public int party;

    public float speed;

    public float damage;

    /// <summary>
    /// Travel distance after which an unexploded missile is destroyed; Start turns it into a
    /// lifetime.
    /// </summary>
    [NonSerialized]
    public const float MaxDistance = 1000f;

    /// <summary>
    /// Damage factor that HitByMode applies in Simulator mode.
    /// </summary>
    [NonSerialized]
    public const float simulatorDmgMultiplier = 2f;

    /// <summary>
    /// Only colliders with this tag trigger a hit.
    /// </summary>
    private string hitTag;

    public GameObject expl;

    private Vector3 vSpeed;

    private GameObject target;

    private float rSpeed;

    private float liveTime;

    public Missile()
    {
        party = 2;
        speed = 10f;
        damage = 100f;
        hitTag = "Plane";
        rSpeed = 0.5f;
        liveTime = 1f;
    }

    public virtual void Start()
    {
        vSpeed = transform.forward * speed;
        // Example: at the default speed of 10 the lifetime is 1000 / 10 = 100 seconds. Velocity is
        // fixed here, so later changes to speed do not alter flight; only AddSpeed does.
        liveTime = MaxDistance / speed;
    }

    public virtual void AddSpeed(Vector3 v)
    {
        vSpeed += v;
    }

    public virtual void SetTarget(GameObject t)
    {
        if (player)
            return;
        target = t;
        // Removing the rigidbody stops physics from acting on the missile, while Update keeps
        // moving it by hand.
        if (rigidbody)
            UnityEngine.Object.Destroy(rigidbody);
    }

    public virtual void Hit(GameObject t)
    {
        // Sends the message to the hit object itself; a HitCollider on that object relays it to
        // its parent.
        if (player)
            t.SendMessage("HitByPlayer", this);
        else
            t.SendMessage("Hit", this);
        if (expl)
        {
            Vector3 pos = transform.position;
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(expl, pos, Quaternion.identity);
            // Parenting the explosion to the target makes it move with the target; it is removed
            // after 3 seconds.
            go.transform.parent = t.transform;
            UnityEngine.Object.Destroy(go, 3f);
        }
        // Unity destroys the object at the end of the frame, so an Update that calls Hit still
        // runs to its end.
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == hitTag)
        {
            Hit(other.gameObject);
        }
    }

    public virtual void Update()
    {
        // While the game is paused the missile neither moves nor ages.
        if (Settings.pause)
            return;
        // A missile with a target counts as a hit once it is within 6 units of it (squared
        // distance below 36), with no collision needed.
        if (target && 
            Vector3.SqrMagnitude(target.transform.position - transform.position) < 36)
        {
            Hit(target);
        }
        transform.position = transform.position + vSpeed * Time.deltaTime;
        liveTime -= Time.deltaTime;
        if (liveTime <= 0)
            UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Example: Simulator mode always gives dmg * 2, so 100 becomes 200 even within one party. In
    /// other modes, equal parties give 0 and different parties give 100.
    /// </summary>
    public static float HitByMode(float dmg, int party1, int party2)
    {
        return Settings.gameMode != GameMode.Simulator ? 
            party1 == party2 ? 0 : dmg : dmg * simulatorDmgMultiplier;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class MissionBomber : MonoBehaviour
{
    [NonSerialized]
    public static Airplane instance;

    public MissionBomber()
    {
    }

    public virtual void Start()
    {
        // Static reference to this object's Airplane; if several MissionBomber objects exist, the
        // last one to start sets it.
        instance = (Airplane)GetComponent(typeof(Airplane));
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public class MissionInterface : MonoBehaviour
{
    private string interfacePrefabName;

    private bool started;

    private GameObject intGo;

    private GameObject mInterface;

    [NonSerialized]
    private static bool closeNow;

    public MissionInterface()
    {
        interfacePrefabName = "UI_MissionInterface";
    }

    static MissionInterface()
    {
    }

    /// <summary>
    /// Only sets the static flag, which all instances share.
    /// </summary>
    public static void Close()
    {
        closeNow = true;
    }

    public virtual void Start()
    {
    }

    public virtual void CheckStart()
    {
        if (Input.GetButtonDown("Fire1"))
        {
        }
    }

    public virtual void Main()
    {
    }
}
#pragma warning restore 1591, 0114, 0108, 0162, 0219, 0618
