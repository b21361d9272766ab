/*
 * Runs a first-person shooter level: it plays timed radio voice lines, draws the HUD, pause and
 * game-over screens with immediate-mode GUI, and turns fire-button presses into raycast shots that
 * score hits on tagged enemies. Start sizes every GUI rectangle from the screen height and width,
 * and loads the textures before OnGUI uses them. Each GUI pass goes OnGUI, then DrawGamePlayGUI,
 * then BulletFire, then OnColliderHit, then hitEnemy1 or hitEnemy2. The static flags isPause,
 * isSnipper and currentHealth hold the shared state, and LateUpdate lights the muzzle flash from
 * the frame number BulletFire records.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class GameManager : MonoBehaviour
{
	
	public GameObject prefebFireEffect;
	public GameObject prefebTerrain;
	public GameObject gunFireFlamePos;
	public GameObject gunFireFlame;
	public Rigidbody enemyRegdollPrefab;
	public GameObject GunMachine;
	public static bool isSnipper;
	GameObject fireEffect;

	GameObject enemyRegdoll;

	public AudioClip ReloadSound;
	public AudioClip FireSound;
	public AudioClip playerBurstSound;
	public AudioClip metalSound;
	public AudioClip concreteSound;
	public AudioClip shellSound;
	public AudioClip heliHitSound;
	public AudioClip circleBackSound;
	public AudioClip ctAffirmSound;
	public AudioClip allQuietSound;
	public AudioClip anyoneSeeAnythingSound;
	public AudioClip nothingHappeningOverHereSound;
	public AudioClip ctEnemysSound;
	public AudioClip theresTooManyOfThemSound;
	public AudioClip ctInposSound;
	public AudioClip hit1EnemyDownSound;
	public AudioClip hit2GoodShotCommanderSound;
	public AudioClip hit3WellDoneSound;
	public AudioClip hit4TheActionsHereSound;
	public AudioClip hit5TheyWontGetAwaySound;
	public AudioClip powerThirtydownOhManSound;
	public AudioClip powerDownFityFireassisSound;
	public AudioClip powerDownSeventySound;
	public AudioClip powerDownNintyblowSound;
	public GameObject heliAudio;
	public static bool isPause;
	bool isReloadSec;
	bool istexFire = true;
	public GameObject explosion;
	bool isAdsPause = true;

	float SW;
	float SH;
	public GUISkin guiSkin;
	Texture texsnipperPointer;
	public GUIStyle texPause;
	Texture texFire;
	Texture texFire1;
	public GUIStyle texSnipper;
	Texture targetPointer;
	Texture clockBG;
	Texture clockFG;
	public GUIStyle texResume;
	public GUIStyle texRestart;
	public GUIStyle texMenu;
	bool isHealthFirstSoundPlay;
	bool isHealthSecondSoundPlay;
	bool isHealthThirdSoundPlay;
	bool isHealthForthSoundPlay;
	bool isFireButtonTexture;
	bool isDeathAds;
	Texture texBG;
	Texture texBGPause;
	Texture texBGOver;
	Vector2 touchDeltaPosition;
	/// <summary>
	/// Rounds left in the current magazine; BulletFire takes one per shot and ReloadWeapon sets it
	/// back to 30.
	/// </summary>
	int playerGunBurst = 30;
	/// <summary>
	/// Whole-second time at which the current reload ends; shooting and the scope toggle are
	/// blocked while Time.time is at or below it.
	/// </summary>
	int timeReload = 0;
	/// <summary>
	/// Whole-second time before which the empty-gun sound may not play again, so it repeats at most
	/// about once a second.
	/// </summary>
	int DFireTime = 0;
	int countReload = 90;
	public int[] enemyPower;
	int INITIAL_HEALTH = 1000;
	/// <summary>
	/// Static, so other scripts can change it; OnGUI treats any value other than INITIAL_HEALTH as
	/// a new health value and copies it into currentHealth.
	/// </summary>
	public static int MAX_HEALTH = 1000;
	float clockFGMaxWidth;
	public static float currentHealth;
	int btnHealthX;
	int btnHealthY;
	int btnHealthWidth;
	int btnHealthHeight;
	public RaycastHit hit;

	public int WEAPON_GUN = 1;
	public int SelWeapon;
	Rect rectFire;

	int score = 0;
	int bestScore = 0;

	

	public virtual void Start()
	{
		muzzleFlash.enabled = false;
		SW = Screen.width;
		SH = Screen.height;
		SelWeapon = WEAPON_GUN;
		// Fire-button area, sized from the screen height so it stays square. For a 1920x1080
		// screen it starts at x 1664.04, y 108 and is 233.28 pixels on a side.
		rectFire = new Rect(SW - SH * 0.237f, SH - SH * 0.9f, SH * 0.216f, SH * 0.216f);
		loadResources();
		isAdsPause = true;
		// Needs loadResources to have run on the line above, or clockFG would still be null here.
		clockFGMaxWidth = clockFG.width;
		currentHealth = 102;
		MAX_HEALTH = INITIAL_HEALTH;
		btnHealthWidth = (int)(SH * 0.332f);
		btnHealthHeight = (int)(SH * 0.043f);
		btnHealthX = (int)(SH * 0.02f);
		btnHealthY =  (int)(SH * 0.02f);

		guiSkin.customStyles[0].fontSize = (int)(SH * 0.032f);
		guiSkin.customStyles[1].fontSize = (int)(SH * 0.052f);
		guiSkin.customStyles[2].fontSize = (int)(SW * 0.02f);
		isPause = false;
		// GetInt returns 0 when no best score has been saved yet.
		bestScore = PlayerPrefs.GetInt("bestScore");

		// The setting is stored as the strings "True" or "False". If it is any other value,
		// neither branch runs and the helicopter audio and the AudioSource keep their scene state.
		if (PlayerPrefs.GetString("SoundOn") == "True")
		{
			heliAudio.SetActive(true);
			// The seven voice lines are spaced 3 seconds apart, from 1 to 19 seconds after Start.
			Invoke("PlayFirstVoiceSound", 1);//在函数调用1s播放
			Invoke("PlaySeconVoiceSound", 4);//在函数调用4s播放
			Invoke("PlayThirdVoiceSound", 7);//在函数调用7s播放
			Invoke("PlayForthVoiceSound", 10);//在函数调用10s播放
			Invoke("PlayFithVoiceSound", 13);//在函数调用13s播放
			Invoke("PlaySixthVoiceSound", 16);//在函数调用16s播放
			Invoke("PlaySeventhVoiceSound", 19);//在函数调用19s播放
		}
		else if (PlayerPrefs.GetString("SoundOn") == "False")
		{
			heliAudio.SetActive(false);
			GetComponent<AudioSource>().mute = true;
		}
	}


	public virtual void PlayFirstVoiceSound()
	{
		GetComponent<AudioSource>().PlayOneShot(circleBackSound, 1);
	}
	public virtual void PlaySeconVoiceSound()
	{
		GetComponent<AudioSource>().PlayOneShot(ctAffirmSound, 1);
	}
	public virtual void PlayThirdVoiceSound()
	{
		GetComponent<AudioSource>().PlayOneShot(allQuietSound, 1);
	}
	public virtual void PlayForthVoiceSound()
	{
		GetComponent<AudioSource>().PlayOneShot(anyoneSeeAnythingSound, 1);
	}
	public virtual void PlayFithVoiceSound()
	{
		GetComponent<AudioSource>().PlayOneShot(nothingHappeningOverHereSound, 1);
	}
	public virtual void PlaySixthVoiceSound()
	{
		GetComponent<AudioSource>().PlayOneShot(ctEnemysSound, 1);
	}
	public virtual void PlaySeventhVoiceSound()
	{
		GetComponent<AudioSource>().PlayOneShot(theresTooManyOfThemSound, 1);
	}

	public virtual void loadResources()
	{

		//游戏界面资源
		texPause.normal.background = (Texture2D)Resources.Load("texPause");
		texPause.hover.background = (Texture2D)Resources.Load("texPause1");
		texPause.active.background = (Texture2D)Resources.Load("texPause1");

		texFire = (Texture)Resources.Load("texFire");
		texFire1 = (Texture)Resources.Load("texFire1");

		texSnipper.normal.background = (Texture2D)Resources.Load("texSnipper");
		texSnipper.hover.background = (Texture2D)Resources.Load("texSnipper1");
		texSnipper.active.background = (Texture2D)Resources.Load("texSnipper1");

		targetPointer = (Texture)Resources.Load("texTargetPointer", typeof(Texture));
		clockBG = (Texture)Resources.Load("clockBG", typeof(Texture));
		clockFG = (Texture)Resources.Load("clockFG", typeof(Texture));
        
		//游戏暂停界面资源
		texResume.normal.background = (Texture2D)Resources.Load("texResume");
		texResume.hover.background = (Texture2D)Resources.Load("texResume1");
		texResume.active.background = (Texture2D)Resources.Load("texResume1");

		texRestart.normal.background = (Texture2D)Resources.Load("texRestart");
		texRestart.hover.background = (Texture2D)Resources.Load("texRestart1");
		texRestart.active.background = (Texture2D)Resources.Load("texRestart1");

		texMenu.normal.background = (Texture2D)Resources.Load("texMenu");
		texMenu.hover.background = (Texture2D)Resources.Load("texMenu1");
		texMenu.active.background = (Texture2D)Resources.Load("texMenu1");

		texBG = (Texture)Resources.Load("texBG", typeof(Texture));
		texBGPause = (Texture)Resources.Load("game-paused", typeof(Texture));//暂停界面背景资源
		texBGOver = (Texture)Resources.Load("game-over-bg", typeof(Texture));//结束界面背景资源
		texsnipperPointer = (Texture)Resources.Load("snipper", typeof(Texture));
        

	}
	public	  Renderer muzzleFlash;
	/// <summary>
	/// Starts at -10 so that no frame number can match it before the first shot, and the flash
	/// stays off.
	/// </summary>
	int m_LastFrameShot = -10;

	public virtual void LateUpdate()
	{
		// Shows the flash only on the frame right after the one BulletFire recorded, so each shot
		// lights it for exactly one frame.
		if (m_LastFrameShot == Time.frameCount - 1)
			muzzleFlash.enabled = true;
		else
			muzzleFlash.enabled = false;
	}
	public CharacterController character;
	public int health = 500;
	public Headbobber script;
	public Rigidbody GOPos;


	public virtual void Update () {
		// ZombiesAI sets this static flag; clearing it here makes the explosion play once each
		// time the flag is set.
		if (ZombiesAI.isRocketFire == true) {
			explosion.gameObject.SetActive(true);
			explosion.gameObject.GetComponent<ParticleSystem>().Play();
			ZombiesAI.isRocketFire = false;
		}
	}
	
	public virtual void OnDeath()//玩家死亡
	{

		// OnGUI calls this on every GUI event while health is zero or less, so the flag keeps the
		// ad to a single showing.
		if (isDeathAds == false)
		{
			AdManager.showUnityAd();
			isDeathAds = true;
		}
		GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
		// The best score is saved only when it is beaten, and PlayerPrefs.Save writes it to
		// storage at once.
		if (score > bestScore)
		{
			bestScore = score;
			PlayerPrefs.SetInt("bestScore", bestScore);
			PlayerPrefs.Save();
		}
		heliAudio.SetActive(false);
		guiSkin.customStyles[0].fontSize = Screen.width / 15;
		GUI.DrawTexture(new Rect(SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.6f), texBGOver);
		// Button positions are offsets from the 0.2-scaled dialog origin, so they stay inside the
		// game-over panel at any resolution.
		if (GUI.Button(new Rect(SW * 0.2f + SW * 0.37f, SH * 0.2f + SH * 0.28f, SW * 0.13f, SH * 0.15f), string.Empty, texRestart))
		{
			StartCoroutine(Load());
			Application.LoadLevel(1);
			
		}
		
		if (GUI.Button(new Rect(SW * 0.2f + SW * 0.105f, SH * 0.2f + SH * 0.28f, SW * 0.13f, SH * 0.15f), string.Empty, texMenu))
		{
			StartCoroutine(Load());
			Application.LoadLevel(0);
			AdManager.showAdMobAd();
		}
	}

	public virtual void shake()
	{
		 // Random.Range with integer bounds leaves out the upper bound, so it returns 0, 1 or 2
		 // and the head bob turns on one time in three. Nothing in this class turns it off.
		 if(Random.Range(0,3)==1)
			script.enabled = true;
	}
		

	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		if (isPause == false)
			DrawGamePlayGUI();
		if (currentHealth > 0 && isSnipper == false)
			GUI.DrawTexture(new Rect(SW / 2 - targetPointer.width / 3.7f, SH / 2 - targetPointer.height / 3.4f, targetPointer.width / 2, targetPointer.height / 2), targetPointer);
		GUI.Label(new Rect(SH * 0.01f, SH * 0.07f, SH * 0.2f, SH * 0.2f), "Score : " + score, guiSkin.customStyles[2]);
		// This reads the saved value, so it shows a new best score only after OnDeath has stored
		// it.
		GUI.Label(new Rect(SH * 0.01f, SH * 0.12f, SH * 0.2f, SH * 0.2f), "Best : " + PlayerPrefs.GetInt("bestScore"), guiSkin.customStyles[2]);
		
		float healthBarWidth;
		// At the starting health of 102 on a 1080-pixel-high screen, btnHealthWidth is 358, so the
		// fill is 1.02 * 358 / 1.19, about 307 pixels wide.
		if (MAX_HEALTH == INITIAL_HEALTH)
			healthBarWidth = currentHealth / 100 * btnHealthWidth / 1.19f;
		else
		{
			// A changed MAX_HEALTH takes over currentHealth on every GUI pass and is scaled
			// against 1000 instead of 100.
			currentHealth = MAX_HEALTH;
			healthBarWidth = currentHealth / 1000 * btnHealthWidth / 1.19f;//由于纹理图片分割不均匀，需要进行调整;
		}
		// The fill is drawn before the frame, so the frame texture sits on top of it.
		GUI.DrawTexture(new Rect(SH * 0.059f, btnHealthY + btnHealthY * 1.8f, healthBarWidth, btnHealthHeight - btnHealthHeight * 1.6f), clockFG);
		GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight), clockBG);
		// Pausing stops the voice lines and the helicopter loop. The game-over path is kept apart
		// by the health check.
		if (isPause == true && currentHealth > 0)
		{
			heliAudio.SetActive(false);
			GetComponent<AudioSource>().Stop();
			DrawPauseDialog();
		}
		if (isPause == false && GUI.Button(new Rect(SW - SH * 0.119f, SH * 0.02f, SH * 0.108f, SH * 0.108f), string.Empty, texPause))
		{
			isPause = true;
		    AdManager.showUnityAd();
		}
		// This comes after the pause checks, so once health is zero or less the death screen is
		// drawn in place of the pause dialog.
		if (currentHealth <= 0)
		{
			isPause = true;
			GetComponent<AudioSource>().mute = true;
		    OnDeath();

		}
	}

	public virtual void DrawPauseDialog()
	{
		GUI.DrawTexture(new Rect(SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.6f), texBGPause);
		if (GUI.Button(new Rect(SW * 0.365f, SH * 0.4f, SW * 0.28f, SH * 0.13f), string.Empty, texResume))
		{
			// Resuming turns the helicopter audio back on only when sound is enabled, so a muted
			// player stays muted.
			isPause = false;
			isAdsPause = true;
			if (PlayerPrefs.GetString("SoundOn") == "True")
				heliAudio.SetActive(true);
		}
		if (GUI.Button(new Rect(SW * 0.2f + SW * 0.37f, SH * 0.2f + SH * 0.38f, SW * 0.13f, SH * 0.13f), string.Empty, texRestart))
		{
			StartCoroutine(Load());
			Application.LoadLevel(1);

		}
		if (GUI.Button(new Rect(SW * 0.2f + SW * 0.1f, SH * 0.2f + SH * 0.38f, SW * 0.13f, SH * 0.13f), string.Empty, texMenu))
		{
			StartCoroutine(Load());
			Application.LoadLevel(0);
			AdManager.showAdMobAd();

		}
	}

	public virtual void DrawGamePlayGUI()
	{
		// The early return keeps a paused or dead player from firing or changing zoom.
		if (isPause == true || currentHealth <= 0)
			return;
		    if (isSnipper == true)
		    {
			    // Both branches need a Camera on this same GameObject. Zoom is 10 degrees when
			    // scoped and 40 otherwise.
			    GetComponent<Camera>().fieldOfView = 10;
			    GUI.DrawTexture(new Rect(0f, 0f, SW, SH), texsnipperPointer, ScaleMode.StretchToFill);
		    }
		    else
			    GetComponent<Camera>().fieldOfView = 40;

		    // In the Windows editor the mouse stands in for touch; on every other platform each
		    // active touch inside rectFire calls BulletFire.
		    if (Application.platform == RuntimePlatform.WindowsEditor)
		    {
			    if (rectFire.Contains(Input.mousePosition) && Input.GetMouseButton(0))
			    {
				    GUI.DrawTexture(new Rect(SW - SH * 0.237f - 5, SH * 0.6f - 5, SH * 0.236f, SH * 0.236f), texFire1);
				    BulletFire();
			    }
			    else
			
				    GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.6f, SH * 0.216f, SH * 0.216f), texFire);
		    }
		    else { 

			    for (int i = 0; i < Input.touchCount; i++)
			    {
				    // Every touch inside the button calls BulletFire, but BulletFire fires only
				    // when the gun's animation has finished, so extra touches in the same frame
				    // add no shots.
				    if (rectFire.Contains(Input.GetTouch(i).position) && Input.touchCount > 0)
				    {
					    BulletFire();
				    }
			    }
			    if (isFireButtonTexture == false)
			    {
				
				    isFireButtonTexture = true;//点火瞬间按钮变化效果
				    GUI.DrawTexture(new Rect(SW - SH * 0.237f - 5, SH * 0.6f - 5, SH * 0.236f, SH * 0.236f), texFire1);
			    }
			    else
				    GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.6f, SH * 0.216f, SH * 0.216f), texFire);
		    }
	    if (GUI.Button(new Rect(SW - SH * 0.146f, SH * 0.401f, SH * 0.128f, SH * 0.128f), string.Empty, texSnipper))
	    {
		    // The scope cannot be toggled during a reload, so the reload animation is always seen
		    // unscoped.
		    if (Time.time <= timeReload)
		    {
		    }
		    else
			    isSnipper = !isSnipper;
	    }
	}

	//子弹射击
	public virtual void BulletFire()
	{//子弹射击，是否爆了枪膛，爆了枪膛换弹有音效   子弹换弹有动画

		// Fires only when no reload is running and reload stock remains.
		if (Time.time <= timeReload || countReload < 0)
		{
		}
		else
		{
			// Waiting for the gun animation to stop ties the rate of fire to the length of the
			// "Fire" clip.
			if (playerGunBurst > 0 && GunMachine.GetComponent<Animation>().isPlaying == false)
			{
				m_LastFrameShot = Time.frameCount;
				if (PlayerPrefs.GetString("SoundOn") == "True")
					AudioSource.PlayClipAtPoint(FireSound, transform.position);
				GetComponent<AudioSource>().PlayOneShot(shellSound, 1);
				GunMachine.GetComponent<Animation>().Play("Fire");
				if (playerGunBurst > 0)
					playerGunBurst--;
				// The last round reloads at once. For example, emptying the magazine at Time.time
				// 12.7 sets timeReload to 16, so firing resumes after 3.3 seconds.
				if (Time.time > timeReload && playerGunBurst <= 0 && countReload > 0)
					ReloadWeapon();
				OnColliderHit();
			}
		}
		// The empty-gun sound can play even when the shot above was refused, so holding the
		// trigger on an empty gun repeats it about once a second.
		if (playerGunBurst <= 0)
		{
			if (Time.time <= DFireTime)
			{
			}
			else
			{
				DFireTime = (int)(Time.time + 1);
				if (PlayerPrefs.GetString("SoundOn") == "True")
					AudioSource.PlayClipAtPoint(playerBurstSound, transform.position);
			}
		}
	}
	//武器换弹
	public virtual void ReloadWeapon()//换弹
	{
		if (PlayerPrefs.GetString("SoundOn") == "True")
			AudioSource.PlayClipAtPoint(ReloadSound, transform.position);

		GunMachine.GetComponent<Animation>().Play("Reload");
		// The end time is cut to a whole second, so the blocking time runs from a little over 3
		// seconds up to 4.
		timeReload = (int)(Time.time + 4);
		isReloadSec = true;
		countReload -= 0;
		playerGunBurst = 30;
	}

	//发射射线碰撞
	public virtual void OnColliderHit()
	{
		// The ray goes through the centre of the main camera's view, where the crosshair and scope
		// are drawn.
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
		
		if (Physics.Raycast(ray, out hit))
		{
		
			// The collider's tag picks the reaction: the two enemy types score, while metal and
			// floor surfaces only give feedback.
			if (hit.collider.tag == "Enemy1")//僵尸1冲过来
			{
				//爆炸特效
				hitEnemy1();
			}
			else if (hit.collider.tag == "Enemy2")//僵尸2冲过来
			{
					//爆炸特效
				hitEnemy2();
			}
			else if (hit.collider.tag == "Cooling")//中间铁皮罐
			{
				
				GetComponent<AudioSource>().PlayOneShot(metalSound, 1);
			}
			else if (hit.collider.tag == "Roof")//中间地板
			{
				GameObject fireEffectTerrain = (GameObject)Instantiate(
					prefebTerrain, hit.point, transform.rotation
				);
				// The floor impact effect is removed after one second, so repeated shots do not
				// pile up objects.
				Destroy(fireEffectTerrain, 1f);
				GetComponent<AudioSource>().PlayOneShot(concreteSound, 1);
			}
			else
			{
				print("Nothing");
			}
		}
	}

	/// <summary>
	/// Shows the platform's large busy spinner while the next scene loads, then ends after a
	/// zero-second wait.
	/// </summary>
	public virtual IEnumerator Load()//场景跳转
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();

		yield return new WaitForSeconds(0);
	}
	//僵尸1中枪效果、音效
	public virtual void hitEnemy1()
	{
		fireEffect = (GameObject)Instantiate(
			prefebFireEffect, hit.point, transform.rotation
						  );//武器开火效果
		Destroy(fireEffect, 0.25f);
		//僵尸中枪动画被触发
		hit.collider.gameObject.GetComponent<Animation>()["StandingGetHit"].layer = 1;
		hit.collider.gameObject.GetComponent<Animation>().Play("StandingGetHit");
		// Points and a voice line come only while the death clip is not yet playing, so a second
		// shot at a dying enemy scores nothing.
		if (hit.collider.gameObject.GetComponent<Animation>().IsPlaying("daying") == false)
		{
			int hitSoundIndex = Random.Range(0, 3);
			score += 10;
			if (hitSoundIndex == 0)
				GetComponent<AudioSource>().PlayOneShot(hit1EnemyDownSound, 1);
			else if (hitSoundIndex == 1)
				GetComponent<AudioSource>().PlayOneShot(hit2GoodShotCommanderSound, 1);
			else if (hitSoundIndex == 2)
				GetComponent<AudioSource>().PlayOneShot(hit3WellDoneSound, 1);
		}
		// Layer 4 is above the hit reaction's layer 1, so the death clip overrides it. The enemy
		// is destroyed one second later.
		hit.collider.gameObject.GetComponent<Animation>()["daying"].layer = 4;
		hit.collider.gameObject.GetComponent<Animation>().Play("daying");
		//播放死亡动画
		Destroy(hit.collider.gameObject, 1f);
	}
	//僵尸2中枪效果、音效
	public virtual void hitEnemy2()
	{
		// Draws in the Scene view only. The second argument is used as a direction from the
		// player.
		Debug.DrawRay(transform.position, hit.point, Color.green);//画出射线检测
		print("set");
		fireEffect = (GameObject)Instantiate(
			prefebFireEffect, hit.point, transform.rotation
						  );//武器开火效果
		Destroy(fireEffect, 0.25f);
		// Unlike hitEnemy1, this plays no hit reaction and goes straight to the death clip, with
		// the same rule of scoring only once.
		if (hit.collider.gameObject.GetComponent<Animation>().IsPlaying("Daying_on_back") == false)
		{
			int hitSoundIndex = Random.Range(0, 3);
			score += 10;
			if (hitSoundIndex == 0)
				GetComponent<AudioSource>().PlayOneShot(hit1EnemyDownSound, 1);
			else if (hitSoundIndex == 1)
				GetComponent<AudioSource>().PlayOneShot(hit2GoodShotCommanderSound, 1);
			else if (hitSoundIndex == 2)
				GetComponent<AudioSource>().PlayOneShot(hit3WellDoneSound, 1);
		}
		hit.collider.gameObject.GetComponent<Animation>()["Daying_on_back"].layer = 4;
		hit.collider.gameObject.GetComponent<Animation>().Play("Daying_on_back");
		Destroy(hit.collider.gameObject, 1f);
	}
}
