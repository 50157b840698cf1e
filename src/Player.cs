/*
 * Controls the player in a shooting level: a slow-motion intro, joystick-driven animation,
 * shooting from an eight-round magazine, level triggers and scope zoom. The shoot button calls
 * Firee, which sets a flag that the next FixedUpdate consumes with a ray from the screen centre.
 * An Enemy-tagged hit is killed and counted on the GamePlay object, and any hit spends a round.
 * FireWait then plays the flash and sound and turns the button back on, while PickUp and Fall
 * triggers end the level through the GamePlay object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class Player : MonoBehaviour
{

    public GamePlay gm;
    public GameObject muzzle;
    public GameObject muzzlePoint;
    public GameObject OutdoorPlane;
    public GameObject IndoorPlane;
    /// <summary>
    /// bulletCount counts shots since the last reload. magazine counts rounds left, so the two add
    /// up to 8.
    /// </summary>
    int hitCount, bulletCount;
    public Text bulletCountText;
    AudioSource ReloadAudio;
    public AudioSource shootAudio;
    Animation anim;
    Animator enemyAnim;

    int magazine = 8;
    int enemyHit;
    GameObject enemy;

    CharacterController cc;

    bool _bullCount;        // Bullet count bool
    public bool _dead;      // Player  dead bool
    bool _shoot;            //  Player can shoot or not
    public GameObject MissionStatment;
    public Button ShootButton;
    public GameObject shootTarget;

    public Camera MainCamera;

    void Start()
    {
        anim = GetComponent<Animation>();
        cc = GetComponent<CharacterController>();
        ReloadAudio = GetComponent<AudioSource>();
        // Starts at 0.7 time scale for the flip; WaitSomeTime lowers it to 0.3 while the mission
        // statement shows, and MissionStatmentHide restores 1.
        Time.timeScale = 0.7f;

        anim.CrossFade("stylish_flip", 3.5f);
        StartCoroutine(WaitSomeTime(2.1f));
        OutdoorPlane.SetActive(true);
        Camera.main.farClipPlane = 500;
    }

    IEnumerator WaitSomeTime(float seconds)
    {
        // WaitForSeconds runs on scaled time, so the 2.1 s wait at scale 0.7 lasts 3 real seconds.
        yield return new WaitForSeconds(seconds);
        Time.timeScale = 0.3f;
        MissionStatment.SetActive(true);
    }
    void Update()
    {

        if (ETCInput.GetAxis("Vertical") > 0 || ETCInput.GetAxis("Horizontal") != 0)
        {

            // Forward input below 0.6 walks and 0.6 or more runs; sideways input with no forward
            // push also lands here and walks.
            if (ETCInput.GetAxis("Vertical") < .6)
            {
                anim.CrossFade("walk_inPlace");
            }
            else if (ETCInput.GetAxis("Vertical") >= .6)
            {
                anim.CrossFade("standard_run_inPlace");
            }
        }

        if (ETCInput.GetAxis("Vertical") < 0)
        {
            anim.CrossFade("walk_inPlace");
        }

        // Idle needs no input while grounded and none of the listed clips playing, so it does not
        // cut off a shot, the intro flip, a jump or dying; walking is not listed and drops
        // straight to idle.
        if (cc.isGrounded && ETCInput.GetAxis("Vertical") == 0 && ETCInput.GetAxis("Horizontal") == 0
            && !anim.IsPlaying("grab_and_slam")
            && !anim.IsPlaying("stylish_flip")
            && !anim.IsPlaying("standard_run_inPlace")
             && !anim.IsPlaying("jump")
            && !anim.IsPlaying("dying"))
        {
            anim.CrossFade("ready_idle");
        }

        bulletCountText.text = magazine.ToString();
    }

    void FixedUpdate()
    {
        // Ray from the centre of the screen
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));

        RaycastHit hitData;
        // A pending press is handled only when the ray hits something within 100 units; otherwise
        // the flag stays set and the button stays off.
        if (Physics.Raycast(ray, out hitData, 100.0f))
        {

            if (hitData.collider.gameObject.tag == "Enemy" && _shoot)
            {
                _shoot = false;

                // Firing while the walk clip plays still uses up the press, but no round is spent
                // and the button comes back at once.
                if (bulletCount <= 8 && !anim.IsPlaying("walk_inPlace"))
                {

                    enemy = hitData.collider.gameObject;

                    // The Animator is cached on the first hit and cleared after the kill, so the
                    // next enemy's Animator is looked up fresh.
                    if (!enemyAnim)
                    {
                        enemyAnim = enemy.GetComponent<Animator>();
                    }

                    enemyHit++;
                    enemyAnim.SetBool("hit", true);
                    enemyAnim.SetBool("Idle", false);

                    // enemyHit starts at 0 and resets here, so a single hit kills; disabling the
                    // collider lets later rays pass through the body.
                    if (enemyHit == 1)
                    {
                        enemy.GetComponent<BoxCollider>().enabled = false;
                        hitData.collider.gameObject.GetComponent<EnemyScript>()._Edead = true;
                        _dead = true;
                        enemyAnim = null;
                        gm.enemiesCount++;
                        enemyHit = 0;
                    }

                    StartCoroutine(FireWait());
                    // magazine and bulletCount move together; the eighth shot brings bulletCount
                    // to 8, and AutoReload refills to 8 at once, before its 1.5 s wait.
                    magazine--;
                    bulletCount++;
                    anim.CrossFade("grab_and_slam");
                    if (bulletCount == 8)
                    {
                        StartCoroutine("AutoReload");
                    }
                }
                else
                {
                    ShootButton.interactable = true;
                }
            }
            else if (_shoot == true)
            {
                _shoot = false;

                if (bulletCount <= 8 && !anim.IsPlaying("walk_inPlace"))
                {
                    // Same as the enemy path with nothing damaged: a round is spent on any other
                    // surface.
                    StartCoroutine(FireWait());
                    magazine--;
                    bulletCount++;
                    anim.CrossFade("grab_and_slam");
                    if (bulletCount == 8)
                    {
                        StartCoroutine("AutoReload");
                    }
                }
                else
                {
                    ShootButton.interactable = true;
                }
            }
        }
    }

    IEnumerator FireWait()
    {
        // The flash and sound come 0.8 scaled seconds after the shot is taken, and the flash
        // object lives 0.2 s.
        yield return new WaitForSeconds(0.8f);

        GameObject fire = Instantiate(muzzle, muzzlePoint.transform.position, muzzlePoint.transform.rotation);
        shootAudio.PlayOneShot(shootAudio.clip);
        Destroy(fire, 0.2f);
        ShootButton.interactable = true;
    }

    public void MissionStatmentHide()
    {
        MissionStatment.SetActive(false);
        Time.timeScale = 1;
        shootTarget.SetActive(true);
    }

    public void Firee()
    {
        _shoot = true;
        // The button stays off until FireWait finishes or the press is used up while walking, so at
        // most one shot is pending.
        ShootButton.interactable = false;
        print("inside fire/ true");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PickUp")
        {
            gm.LevelComplete();

        }
        else if (other.tag == "Fall")
        {
            CallLevelFail();
        }
    }

    public void CallLevelFail()
    {
        // While the dying clip plays, further calls do nothing, so a second LevelFail is not
        // queued; the level fails 2 scaled seconds later.
        if (!anim.IsPlaying("dying"))
        {

            anim.CrossFade("dying", 2f);
            StartCoroutine(WaitForDeath());
        }
    }

    IEnumerator WaitForDeath()
    {
        yield return new WaitForSeconds(2f);
        gm.LevelFail();
    }

    public void Jump()
    {
        anim.CrossFade("jump");

    }

    IEnumerator AutoReload()
    {
        magazine = 8;
        bulletCount = 0;
        yield return new WaitForSeconds(1.5f);
    }

    public void ZoomIn()
    {
        // One degree per call; zooming in stops once the field of view is 1 or less, and ZoomOut
        // stops once it reaches 60.
        if (MainCamera.fieldOfView > 1)
        {
            MainCamera.fieldOfView = MainCamera.fieldOfView - 1;

        }
    }

    public void ZoomOut()
    {
        if (MainCamera.fieldOfView < 60)
        {
            MainCamera.fieldOfView = MainCamera.fieldOfView + 1;
        }
    }
}
