/*
 * Moves a player marker around a sphere by rotating this object's parent about the sphere's
 * centre, using four configured keys or a left joystick. Each frame, input sets this object's
 * local facing and calls Accel, which clears decelOn. If nothing cleared it, Decel keeps the
 * parent drifting along lastDir while speed falls. The ship is eased toward this object's
 * rotation. Boost and SpeedUpgrade are coroutines that temporarily change time scale,
 * deceleration, shooting interval or top speed, then restore them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Movement : MonoBehaviour
{
    public static Movement Instance { get { return _instance; } }
    private static Movement _instance;

    public float speed;
    public KeyCode up;
    public KeyCode down;
    public KeyCode right;
    public KeyCode left;
    private GameObject parent;
    public GameObject sphere;
    public GameObject ship;
    Quaternion shipRot;
    public float rotSpeed;
    float maxSpeed;
    public float accelValue;
    public float decelValue;
    Vector3 lastDir;
    bool decelOn=true;

    public bool joystickOn;
    public LeftJoystick leftController;

    [HideInInspector]
    public bool boostOn;
    Coroutine BoostCrt;
    GameObject shooter;

    public GameObject reactorObj;
    public Color green;
    public Image movePad;

    private void Awake()
    {
        // The first instance becomes the shared one; any later copy destroys its whole GameObject,
        // not just this component.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(transform.gameObject);
            return;
        }
    }
    void Start()
    {
        parent = gameObject.transform.parent.gameObject;
        shooter = GameObject.FindGameObjectWithTag("Shooter");

        // The inspector value of speed becomes the top speed, and actual speed starts at 0.
        maxSpeed = speed;
        speed = 0;
    }


    void Update()
    {

        // Reset every frame. Any Accel call below clears it, so Decel only runs on frames with no
        // key or joystick input.
        decelOn = true;
            if (Input.GetKey(right))
            {
                gameObject.transform.localEulerAngles = new Vector3(0, 0, -90);
                parent.transform.RotateAround(sphere.transform.position, -parent.transform.up, Time.deltaTime * speed);
                lastDir = -parent.transform.up;
                Accel();
            }

            if (Input.GetKey(left))
            {
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
                parent.transform.RotateAround(sphere.transform.position, parent.transform.up, Time.deltaTime * speed);
                lastDir = parent.transform.up;
                Accel();
            }
            // When right or left is also held, that branch has already rotated around the up axis.
            // This branch then overrides the facing and lastDir with the diagonal (up+right gives
            // -45 degrees and -up+right) and adds the forward rotation.
            if (Input.GetKey(up))
            {
                if (Input.GetKey(right))
                {
                    gameObject.transform.localEulerAngles = new Vector3(0, 0, -45);
                    lastDir = -parent.transform.up + parent.transform.right;
                }
                else if (Input.GetKey(left))
                {
                    gameObject.transform.localEulerAngles = new Vector3(0, 0, 45);
                    lastDir = parent.transform.up + parent.transform.right;

                }
                else
                {
                    gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                    lastDir = parent.transform.right;

                }
                parent.transform.RotateAround(sphere.transform.position, parent.transform.right, Time.deltaTime * speed);
                Accel();
            }

            if (Input.GetKey(down))
            {
                if (Input.GetKey(right))
                {
                    gameObject.transform.localEulerAngles = new Vector3(0, 0, -135);
                    lastDir = -parent.transform.up - parent.transform.right;
                }
                else if (Input.GetKey(left))
                {
                    gameObject.transform.localEulerAngles = new Vector3(0, 0, 135);
                    lastDir = parent.transform.up - parent.transform.right;
                }
                else
                {
                    gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
                    lastDir = -parent.transform.right;
                }
                parent.transform.RotateAround(sphere.transform.position, -parent.transform.right, Time.deltaTime * speed);
                Accel();
            }

        shipRot = ship.transform.rotation;
        // With rotSpeed 5 at 60 fps, the interpolation factor is about 0.083, so each frame covers
        // roughly 8% of the remaining angle.
        shipRot = Quaternion.Lerp(shipRot, gameObject.transform.rotation, Time.deltaTime * rotSpeed);
        ship.transform.rotation = shipRot;
        //joystik
        if (joystickOn)
        {
            if(leftController.GetInputDirection().x!=0||leftController.GetInputDirection().y != 0)
            {
                Accel();
                Vector3 dir = new Vector3(leftController.GetInputDirection().x, leftController.GetInputDirection().y, 0);
                // With forward fixed, the joystick direction becomes this object's local up, and
                // its right axis then serves as the orbit axis below.
                Quaternion targetRotation = Quaternion.LookRotation(Vector3.forward, dir);
                gameObject.transform.localRotation = targetRotation;
            }                                   
        }
        if (decelOn)
        {
            Decel();
        }
        if (joystickOn)
        {
            parent.transform.RotateAround(sphere.transform.position, gameObject.transform.right, Time.deltaTime * speed);
        }
        // Runs on top of the line above. Boost sets Time.timeScale to 0.1, so the extra factor of
        // 10 offsets the shrunken deltaTime during the slow motion.
        if (boostOn && joystickOn)
        {
            parent.transform.RotateAround(sphere.transform.position, gameObject.transform.right, Time.deltaTime * speed * 10);
        }
    }

    public void StartSpeedUpgrade()
    {
        StartCoroutine(SpeedUpgrade());
    }
    /// <summary>
    /// Overlapping upgrades multiply, then divide, in turn, so top speed returns to its start
    /// value: 8 becomes 12, then 18, then back to 8.
    /// </summary>
    public IEnumerator SpeedUpgrade()
    {
        maxSpeed = maxSpeed * 1.5f;
        reactorObj.SetActive(true);
        yield return new WaitForSeconds(60);
        reactorObj.SetActive(false);
        UseUpgrade.Instance.speed.GetComponent<Button>().interactable = false;
        maxSpeed = maxSpeed / 1.5f;
    }

    public void StartBoost(float boostTime)
    {
        if (BoostCrt == null)
        {
            BoostCrt=StartCoroutine(Boost(boostTime));
        }
        else
        {
            StopCoroutine(BoostCrt);
            // The stopped boost never reaches its own restore, so its changes are undone here.
            if (boostOn)
            {
                decelValue = decelValue / 10;
                shooter.GetComponent<Shoot>().shootingFrequence = shooter.GetComponent<Shoot>().shootingFrequence * 10f;
            }
            BoostCrt = StartCoroutine(Boost(boostTime));
        }
    }
    public IEnumerator Boost(float boostTime)
    {
        boostOn = true;
        movePad.color = green;
        // The wait below uses scaled time, so boostTime/10 at scale 0.1 lasts about boostTime real
        // seconds. For example, 3 gives 0.3 scaled seconds, about 3 real seconds.
        Time.timeScale = 0.1f;
        shooter.GetComponent<Shoot>().shootingFrequence = shooter.GetComponent<Shoot>().shootingFrequence / 10f;
        float decelStart = decelValue;
        decelValue = decelStart * 10;
        
        yield return new WaitForSeconds(boostTime/10);        
        decelValue = decelStart;
        shooter.GetComponent<Shoot>().shootingFrequence = shooter.GetComponent<Shoot>().shootingFrequence * 10f;
        Time.timeScale = 1;
        movePad.color = Color.white;
        boostOn = false;
    }
    public void UnBoost()
    {

    }



    public void Accel()
    {
        if (speed < maxSpeed)
        {
            speed += accelValue * Time.deltaTime;
            speed = maxSpeed;
        }
        decelOn = false;
    }

    /// <summary>
    /// While speed is positive, the parent keeps drifting around lastDir and speed drops by
    /// decelValue per second. For example, speed 10 with decelValue 20 stops in about half a
    /// second.
    /// </summary>
    public void Decel()
    {
        if (speed > 0)
        {
            parent.transform.RotateAround(sphere.transform.position, lastDir, Time.deltaTime * speed);
            speed -= decelValue * Time.deltaTime;
            // Clamping to zero makes the next speed > 0 check stop the drift.
            if (speed < 0)
            {
                speed = 0;
                decelOn = false;
            }
        }
    }
}
