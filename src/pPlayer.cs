/*
 * Drives the player's car. Awake loads its stats from the selected ship entry and the saved score.
 * Update turns joystick and flag input into steering, wheel angles, pitch and roll limits, and
 * booster expiry, while FixedUpdate applies the driving force. All input reaches the car through
 * the KU, KD, KL, KR and KX flags, which UI buttons, the keyboard reader and JoyUpdate all write.
 * CamUpdate checks health every frame and starts the losing sequence once, guarded by gameover.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class pPlayer : MonoBehaviour
{

    [Header("Player Stats")]
    public float health; //здоровье игрока
    public float maxHealth = 100f;   //максимальное здоровье
    public float scores;  //текущие очки
    public bool gameover;    //игра окончена?
    public BoosterScreen[] boosters;  //коллекция бустеров

    [Header("Player Params")]
    public GameObject cam; //камера
    public pCarInGround carInGround;
    public float speedMov;    //скорость перемещения
    public float speedRot;    //скорость поворота
    /// <summary>
    /// Overwritten in Awake from the ship's rotation speed, and it scales every turn in Update.
    /// </summary>
    public float rotationMultipier = 1f;
    public Image healthBar;    //картинка - полоса здоровья
    public GameObject fader;    //тень при окончании игры
    public GameObject pause;   //кнопка "пауза"
    public GameObject win;  //экран победы
    public GameObject lose; //экран поражения
    public GameObject fxfire; //визуальный эффект огня после уничтожения машины
    public GameObject fxexp; //визуальный эффект взрыва после уничтожения машины
    public Text txtScore;   //текстовое значение, показывающее количество очков
    public Vector2 joy; //Вектор2 джойстика
    public float angle; //угол в градусах
    public GameObject followObj; //наблюдаемый объект для джойстика
    public float distanceFromCenter; //дистанция от центра джойстика
    public WeaponController weaponController; //Контроллер оружия
    public int[] bosters; //коллекция бустов
    /// <summary>
    /// One slot per SelectBooster case: a positive value counts down, 0 means never started, and -2
    /// marks a booster already reverted.
    /// </summary>
    public float[] boosterTimer; //таймер бустов
    /// <summary>
    /// GetDamage divides armored hits by this value.
    /// </summary>
    public float armor; //броня
    public float ySpeed; //местная скорость движения по оси Y
    public Rigidbody rigid; //твёрдое тело (используется для перемещения)
    private float timerDamage; //таймера повреждений
    /// <summary>
    /// Divisor in every turn-rate formula in Update.
    /// </summary>
    public float kr = 2.2f;
    /// <summary>
    /// Update calls Respawn whenever this is at or below zero, and Respawn sets it to 10.
    /// </summary>
    public float respTimer; //таймер восстановления после переворота

    private Transform trCam; //трансформ камеры (поворот, позиция, скейл)
    private Camera camCam; //непосредственно камера
    private Transform tr; //трансформ машины
    private Rigidbody rb; //твёрдое тело (используется для перемещения, угол, масса)
    private float fov;
    private float t;
    public float camExpEffect; //эффект тряски камеры после взрыва
    public bool KD;   //нажатие кнопки "назад"
    public bool KU;    //нажатие кнопки "вперёд"
    public bool KL;    //нажатие кнопки "влево"
    public bool KR;    //нажатие кнопки "вправо"
    public bool KX;   //нажатие кнопки "огонь"
    /// <summary>
    /// When set, steering ignores the joystick and turns at a fixed rate.
    /// </summary>
    public bool KRev;

    public bool wall;  //во что-то врезались
    public float scalar;
    private Vector3 Direction; //вектор направления
    public bool Move; //двигаемся ли
    /// <summary>
    /// Move from the previous JoyUpdate, so the flags are released only on the frame Move turns
    /// off.
    /// </summary>
    private bool wasMove;
    public float speedValue; //скорость
    public float freeSpeedCup;
    public float damageSelf;
    public float damageOther;
    public float maxXAngle;
    public float maxZangle;
    public GameObject[] wheelTr; //массив колёс
    public float wheelAngle;
    public float wantToLerpAngle; //целевой угол поворота колёс
    private Vector3 lerper;
    /// <summary>
    /// Shared wheel steering angle, stepped toward plus or minus 20 degrees.
    /// </summary>
    private float rotatorValue;
    private GameObject energyShield; //щит

    private bool isResp;
    public Arrow arrow; //стрелка (указатель на цель)
    public int myName;
    public BoosterScreen rocketLauncher; //экран ракетницы
    private AudioSource au; //источник звука
    private float fau;
    private float timerToFreexeY;
    private Vector3 vrb1;
    private Vector3 vrb2;
    private bool isInBack;


    /// <summary>
    /// The ship speed is multiplied by 1000 to give the force that PlayerControllFUpd applies, and
    /// health starts full.
    /// </summary>
    private void Awake()
    {
        timerToFreexeY = 3;
        rigid = GetComponent<Rigidbody>();
        tr = transform;
        au = cam.GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody>();
        trCam = cam.GetComponent<Transform>();
        camCam = cam.GetComponent<Camera>();
        scores = PlayerPrefs.GetInt("Score");
        maxHealth = Global.ships[Global.TrainSelect].health;
        speedMov = Global.ships[Global.TrainSelect].speed * 1000;
        damageOther = Global.ships[Global.TrainSelect].damage;
        rotationMultipier = Global.ships[Global.TrainSelect].rotationspeed;
        damageSelf = 2 + FinderForPlayer.Instance.playerInfo.LevelCurrent / 4;
        health = maxHealth;
        // All four slots start at 0, which BoosterTimerUpdate skips until a booster sets a
        // positive time.
        boosterTimer = new float[4];
        wheelTr = GameObject.FindGameObjectsWithTag("Wheel");
        arrow = GameObject.FindObjectOfType<Arrow>();
    }


    public void SetKU(bool b)
    {
        KU = b;
    }

    public void SetKD(bool b)
    {
        KD = b;
    }
    public void SetKL(bool b)
    {
        KL = b;
    }
    public void SetKR(bool b)
    {
        KR = b;
    }
    public void SetKX(bool b)
    {
        KX = b;
    }
    public void SetTime(float t)
    {
        Time.timeScale = t;
    }
    public void LoadLevel(string s)
    {
        Application.LoadLevel(s);
    }
    /// <summary>
    /// Saves the score and sets timeScale to 0, which also halts every deltaTime-driven timer.
    /// </summary>
    public void Win()
    {
        gameover = true;
        fader.SetActive(true);
        PlayerPrefs.SetInt("Score", (int)scores);
        win.SetActive(true);
        fader.SetActive(true);
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Does not write the score, but OnDestroy saves it when the car object goes away.
    /// </summary>
    public void Lose()
    {
        gameover = true;
        fader.SetActive(true);
        lose.SetActive(true);
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// Targets the last car in civCars that is not aggro. If none qualifies, the arrow keeps its
    /// previous target, and an empty list hides it.
    /// </summary>
    public void CheckEnemy()
    {
        if (SpawnEnemyCar.Instance.civCars.Count > 0)
        {
            arrow.enabled = true;
            foreach (GameObject go in SpawnEnemyCar.Instance.civCars)
            {
                if (!go.GetComponent<BotCarController>().isAggro)
                {
                    arrow.tr = go.transform;
                }
            }
        }
        else
        {
            arrow.enabled = false;
        }
    }

    #region Boosters

    /// <summary>
    /// On, it stores the duration, attaches a new shield at the car's origin and applies slot i.
    /// Off, it undoes slots 0, 1 and 3, while the slot 2 heal is kept.
    /// </summary>
    public void SelectBooster(bool on, int i, float timer)
    {
        if (on)
        {
            boosterTimer[i] = timer;
            energyShield = Instantiate(FinderForPlayer.Instance.energyShield);
            energyShield.transform.parent = gameObject.transform;
            energyShield.transform.localPosition = Vector3.zero;
            switch (i)
            {
                case 0:// увеличиваем урон
                    // Applies to the weapon current now, and the halving below hits whichever
                    // weapon is current at expiry.
                    weaponController.weapons[weaponController.currentWeaponId].energy *= 2;
                    break;
                case 1:// скорость
                    speedMov += 10000; //несколько кратное увеличение скорости машины
                    break;
                case 2:// лечение
                    // Can exceed maxHealth, and CamUpdate clamps it on the next frame.
                    health += 0.5f * maxHealth; // увеличиваем здоровье на половину от максимальной жизни
                    break;
                case 3:
                    armor = 100;
                    break;
            }
        }
        else
        {
            switch (i)
            {
                case 0:// урон
                    weaponController.weapons[weaponController.currentWeaponId].energy /= 2;
                    break;
                case 1:
                    speedMov -= 10000;  //возвращаем прежнюю скорость
                    break;
                case 2:
                    break;
                case 3:
                    // At 1, armored hits in GetDamage cost their full value.
                    armor = 1;
                    break;
            }
        }
    }

    #endregion

    /// <summary>
    /// While the game runs, it handles death, clamps overheal, and refreshes pitch, the health bar
    /// and the gold text. The shake timer runs down even after game over.
    /// </summary>
    private void CamUpdate()
    {
        if (!gameover) //нет состояния окончания игры
        {
            // gameover is set inside, so the explosion and the lose coroutine start only once.
            if (health <= 0)
            {
                health = 0;
                gameover = true;//состояние конца игры

                Instantiate(fxexp, transform.position, Quaternion.identity);//эффект взрыва в точке трансформации
                Instantiate(fxfire, transform.position, Quaternion.identity);//эффект пожара после взрыва в точке трансформации
                Time.timeScale = 0.4f;//замедление времени

                FinderForPlayer.Instance.gameUI.SetActive(false);//выключение игрового UI
                StartCoroutine(FinderForPlayer.Instance.WaitLose()); ///запуск экрана окончания игры в поражение

            }
            else if (health > maxHealth)
            {
                health = maxHealth;//жизнь полная
            }
            // Example: a 55-degree view gives 0.3 + 5/8 = 0.925, and the pitch rises as the view
            // widens.
            au.pitch = 0.3f + (camCam.fieldOfView - 50) / 8;  //высота звука зависит от угла обзора камеры
            healthBar.fillAmount = health / maxHealth;    //установка визуальной полоски жизни
            txtScore.text = "GOLD: " + scores.ToString(); //установка текста количества заработнной валюты
        }
        if (camExpEffect > 0)
        {
            camExpEffect -= Time.deltaTime;//отмерка дельты после взрыва
            if (camExpEffect <= 0)
            {
                camExpEffect = 0;//конец действия эффекта дельта-тряски камеры

            }
        }
    }

    private void PlayerControllFUpd()
    {
        if (KU)
        {
            ySpeed = Mathf.Lerp(ySpeed, speedMov / 2, Time.deltaTime);
            // Pushes forward on local Z with speedMov and presses down on local Y by ySpeed, which
            // eases toward speedMov/2.
            rb.AddRelativeForce(0f, -ySpeed, speedMov);
            // Below speed 2, a second push adds 1000 upward and repeats the forward force.
            if(speedValue<2)
            {
                rb.AddRelativeForce(0f, 1000, speedMov);
            }
            
            
        }
        else
        {
            ySpeed = 0;
        }

        // The target view angle grows with speedRot: 0 gives 55, and the KRev value 60000 gives
        // 70.
        fov = 55 + speedRot / 4000;
        
        // Within one degree of the target the view is left alone; otherwise it widens at 2 degrees
        // per second or narrows at 10.
        if (camCam.fieldOfView < fov - 1)
        {
            camCam.fieldOfView += 2f * Time.deltaTime;
        }
        else if (camCam.fieldOfView > fov + 1)
        {
            camCam.fieldOfView -= 10f * Time.deltaTime;
        }
    }

    /// <summary>
    /// Copies the arrow keys and X into the flags, overwriting values set by buttons or the
    /// joystick.
    /// </summary>
    private void InputUpd()
    {
       
        if (Input.GetKey(KeyCode.UpArrow))
        {
            KU = true;
        }
        else
        {
            KU = false;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            KD = true;
        }
        else
        {
            KD = false;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            KL = true;
        }
        else
        {
            KL = false;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            KR = true;
        }
        else
        {
            KR = false;
        }
        if (Input.GetKey(KeyCode.X))
        {
            KX = true;
        }
        else
        {
            KX = false;
        }
    }

    /// <summary>
    /// Places followObj around the car from the joystick, then sets steering flags from where that
    /// point lies.
    /// </summary>
    private void JoyUpdate()
    {
        joy.x = CrossPlatformInputManager.GetAxis("Horizontal");
        joy.y = CrossPlatformInputManager.GetAxis("Vertical");

        // Axis values scale into an offset of up to distanceFromCenter units.
        joy *= distanceFromCenter;
        // Uses followObj's forward and right from the yaw set in the previous call.
        followObj.transform.position = transform.position + followObj.transform.forward * joy.y + followObj.transform.right * joy.x;

        followObj.transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        if (Move)
        {
             Direction = (followObj.transform.position - transform.position);
            Direction.Normalize();
            // This is the Y part of the cross product of Direction and forward. With forward
            // (0,0,1) and the point at (1,0,0) it is 1, so positive steers right.
            scalar = Direction.x * transform.forward.z - Direction.z * transform.forward.x;
            KU = true;
            // The plus-or-minus 0.1 band keeps near-straight offsets from steering.
            if (scalar < -0.1)
            {
                KL = true;
            }
            else
            {
                KL = false;
            }
            if (scalar > 0.1)
            {
                KR = true;
            }
            else
            {
                KR = false;
            }
        }
        else if (wasMove)
        {
            // Clears the flags only once after Move ends, so later button input survives.
            KR = false;
            KL = false;
            KU = false;
        }
        wasMove = Move;
    }

    private void FixedUpdate()
    {
        PlayerControllFUpd();
    }



    /// <summary>
    /// Hooks for a press-and-hold accelerate button.
    /// </summary>
    public void OnDown() { SetKU(true); }
    public void OnUp() { SetKU(false); }

    /// <summary>
    /// With isArmor, 20 damage at armor 100 costs 0.2 health. isDamageArmor wears armor by the raw
    /// value, floored at 1, and health is clamped later in CamUpdate.
    /// </summary>
    public void GetDamage(float value, bool isArmor, bool isDamageArmor)
    {
        if (isArmor)
        {
            health -= value / armor;
        }
        else
        {
            health -= value;
        }
        if (isDamageArmor)
        {
            armor -= value;
            if (armor < 1)
            {
                armor = 1;
            }
        }
    }
    public void Repair(int value)
    {
        health += value;
    }
    public void ShieldOn()
    {
        // Booster slot 3 for 15 seconds sets armor to 100.
        SelectBooster(true, 3, 15);
    }
    public void RocketOn(GameObject obj)
    {
        // Spawns at the camera position minus 10 on world Y and Z.
        Instantiate(obj, cam.transform.position - new Vector3(0, 10, 10), Quaternion.identity);
    }

    private void OnTriggerEnter(Collider col)
    {
    }
    private void OnTriggerStay(Collider other)
    {
    }
    /// <summary>
    /// Leaving a Wall-tagged trigger clears wall, and the enter and stay handlers leave it
    /// unchanged.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Wall"))
        {
            wall = false;
        }
    }   


    public void Fire()
    {

    }

    /// <summary>
    /// The first frame a running timer lands between -1 and 0, the booster is reverted and the slot
    /// is parked at -2 so the revert happens once.
    /// </summary>
    private void BoosterTimerUpdate()
    {
        for (int i = 0; i < boosterTimer.Length; i++)
        {
            if (boosterTimer[i] > 0)
            {
                boosterTimer[i] -= Time.deltaTime;
            }
            else if (boosterTimer[i] < 0 && boosterTimer[i] > -1)
            {
                boosterTimer[i] = -2;
                SelectBooster(false, i, 0);
            }
        }
    }

	/// <summary>
	/// Steering gain of 0.03 + 0.05·e^x·x³, capped at 0.08. Example: x = 0.1 gives about 0.03006,
	/// and x = 1 gives 0.166, capped to 0.08.
	/// </summary>
	public float FunctionX (float x) {
		float f = 0f;
		f = 0.03f + Mathf.Exp(x) * Mathf.Pow(x,3)*0.05f;
		if (f > 0.08f) {
			f = 0.08f;
		}
		return f;
	}

    /// <summary>
    /// Euler angles read back as 0 to 360. Tilt above the limit and under 90 is set to the limit,
    /// and tilt between 120 and 360 minus the limit is set to 360 minus the limit. With a limit of
    /// 15, 40 becomes 15, 300 becomes 345, and values from 90 to 120 are kept.
    /// </summary>
    public void CheckRotation()
    {
        if (Mathf.Abs(transform.localRotation.eulerAngles.x) > maxXAngle && Mathf.Abs(transform.localRotation.eulerAngles.x) < 90)
        {
            transform.localRotation = Quaternion.Euler(maxXAngle, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }

        if (Mathf.Abs(transform.localRotation.eulerAngles.z) > maxZangle && Mathf.Abs(transform.localRotation.eulerAngles.z) < 90)
        {
            transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, maxZangle);
        }


        if (transform.localRotation.eulerAngles.x < 360 - maxXAngle && transform.localRotation.eulerAngles.x > 120 || transform.localRotation.eulerAngles.x < -maxXAngle)
        {
            transform.localRotation = Quaternion.Euler(360 - maxXAngle, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }

        if (transform.localRotation.eulerAngles.z < 360 - maxZangle && transform.localRotation.eulerAngles.z > 120 || transform.localRotation.eulerAngles.z < -maxZangle)
        {
            transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, 360 - maxZangle);
        }
    }
    private void OnDestroy()
    {
        PlayerPrefs.SetInt("Score", (int)scores);
    }

    /// <summary>
    /// High drag nearly halts the car, and Update lowers it by 20 per frame until it clamps at 3,
    /// about 25 frames from 500.
    /// </summary>
    public void Respawn()
    {
        rigid.drag = 500;
        respTimer = 10;
    }
    void Update()
    {

        #region cheatForMenuRollbak 
        timerDamage -= Time.deltaTime;
        // With R and a Lose object present, this sets health to 100, clears gameover, re-shows the
        // two objects Lose hid, removes the effect clones and restores time.
        if (Input.GetKeyDown(KeyCode.R) && GameObject.Find("Lose"))
        {
            GameObject.Find("PlayerCar" + PlayerPrefs.GetInt("CurrentCar")).GetComponent<pPlayer>().health = 100;
            GameObject.Find("PlayerCar" + PlayerPrefs.GetInt("CurrentCar")).GetComponent<pPlayer>().gameover = false;
            GameObject.Find("Lose").GetComponent<HideObjectsOnEnable>().gos[0].SetActive(true);
            GameObject.Find("Lose").GetComponent<HideObjectsOnEnable>().gos[1].SetActive(true);
            GameObject.Find("Lose").SetActive(false);
            GameObject.Find("fader").SetActive(false);
            Destroy(GameObject.Find("Fx_fire(Clone)"));
            Destroy(GameObject.Find("Explosion(Clone)"));
            Time.timeScale = 1f;
        }
        #endregion cheatForMenuRollbak
        // The joystick flags are set before the steering below, so they apply this frame.
        JoyUpdate();
        CamUpdate();

        CheckRotation();
        if(respTimer <= 0)
        {
            Respawn();
        }
        if (rigid.drag > 3)
        {
            rigid.drag -= 20;
        }
        if (rigid.drag < 3)
        {
            rigid.drag = 3;
        }
        speedValue = rigid.velocity.magnitude;
        BoosterTimerUpdate();
        // Left wins when both flags are set.
        if (KL)
        {
            if (!KRev)
            {

                // Reads as (… / kr) × 0.0055 and scales with the joystick through FunctionX, so a
                // joy.x of 0 gives no turn.
                transform.Rotate(0f, -Time.deltaTime * speedRot * rotationMultipier * Mathf.Abs(joy.x * FunctionX(Mathf.Abs(joy.x*0.1f))) / kr*0.0055f, 0f);
                for (int i = 0; i < wheelTr.Length; i++)
                {
                    wantToLerpAngle = -20;
                    // Only index 0 steps the angle, at 15 degrees per second, and every wheel then
                    // copies it.
                    if (i == 0 && Mathf.Abs(rotatorValue - wantToLerpAngle) > 1)
                    {
                        rotatorValue -= Time.deltaTime * 15;
                    }
                    if (rotatorValue < wantToLerpAngle)
                    {
                        rotatorValue = wantToLerpAngle;
                    }
                    wheelTr[i].transform.localEulerAngles = new Vector3(0, rotatorValue, 0);
                }
            }
            else
            {
                // This also makes PlayerControllFUpd aim the view at 70 degrees.
                speedRot = 60000;
                transform.Rotate(0f, -Time.deltaTime * speedRot * rotationMultipier / kr * 0.0035f, 0f);
            }
        }
        else if (KR)
        {
            if (!KRev)
            {
                transform.Rotate(0f, Time.deltaTime * speedRot * rotationMultipier * Mathf.Abs(joy.x * FunctionX(Mathf.Abs(joy.x*0.1f))) / kr*0.0055f, 0f);
                for (int i = 0; i < wheelTr.Length; i++)
                {
                    wantToLerpAngle = 20;
                    if (i == 0 && Mathf.Abs(rotatorValue - wantToLerpAngle) > 1)
                    {
                        rotatorValue += Time.deltaTime * 15;
                    }
                    if (rotatorValue > wantToLerpAngle)
                    {
                        rotatorValue = wantToLerpAngle;
                    }
                    wheelTr[i].transform.localEulerAngles = new Vector3(0, rotatorValue, 0);
                }
            }
            else
            {
                speedRot = 60000;
                transform.Rotate(0f, Time.deltaTime * speedRot * rotationMultipier / kr*0.0035f, 0f);
            }

        }
    }
}
