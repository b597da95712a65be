/*
 * Watches the car's collisions and off-road driving, keeps a damage level in minorColls and shows
 * it by tinting the passenger sprites. Update records the velocity each frame. OnCollisionEnter
 * compares that velocity with the one 0.1 s after a hit to classify the impact as major or minor.
 * Serious outcomes run actionOnCollision, which stops the car and camera follow and then sends
 * ActionOnCollision to this object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CarCollisionTester : MonoBehaviour {
	
	public bool canDetectCollision;
	
	public Vector3 lastVelocity;

	public Vector3 acceleration;	

	public bool checkVelocity;
	
	public CarControl car;
	
	public bool onTrack;

	public Texture warningTexture;

	public SpriteRenderer[] pessangers;
   
   	public AudioClip minorCollisionSound;
   	
   	public AudioClip majorCollisionSound;
	
	public GameObject engineSmoke;

	public float vloume;
	
	public Animator animator;	
	
	public GameObject WarningSign;

	public ShakeCamera cameraShaker;
	
	private bool showWarning;
	
	private float startTime;
	
	private bool blink;
	
	public int minorColls;
	
	public bool exceed1Coll;
	
	public bool exceed2Coll;
	
	public bool wentOffTrack;
	
	public bool collidedOnce;
	
	public GameObject healthRecoverBtn; 
	
	public bool Sent;
	
	/// <summary>
	/// Detection starts enabled, and the car counts as on the road until OnCollisionStay says
	/// otherwise.
	/// </summary>
	public CarCollisionTester() {
		canDetectCollision = true;
		checkVelocity = true;
		onTrack = true;
	}
	
	public virtual void Start () {
		if(engineSmoke)
			engineSmoke.active= false;
		WarningSign.SetActive(false);
	}
	
	
	public virtual void Update () {
		
		// Last Velocity
		if(checkVelocity==true)
		lastVelocity = rigidbody.velocity;
		
		// off Track Case
		if(!onTrack && canDetectCollision && rigidbody.velocity.magnitude > 1)
		{
			showWarning = true;
			WarningSign.SetActive(true);
			animator.SetBool("OffTrack",true);
			// startTime counts seconds spent off the road while moving and resets in the else
			// branch. So the wentOffTrack flag (after 0.5 s) and the crash (after 2 s) need
			// continuous off-road driving.
			startTime +=  Time.deltaTime;	
			if(startTime > 2)
			{
				StartCoroutine_Auto(actionOnCollision(true));
				lifeDecrease();			
			}
			if(startTime >0.5f)
				wentOffTrack = true;			
		}
		else
		{
			startTime = 0;
			showWarning = false;
			WarningSign.SetActive(false);			
		}
		
		
		
	}
	
	public virtual void  toggleBlink () {
		blink = blink==true ? false: true;
   	}

	public virtual IEnumerator OnCollisionEnter(Collision collision) {		

		if(canDetectCollision)
		if(collision.gameObject.tag=="OffTrack" ||collision.gameObject.tag=="Rock" || collision.gameObject.tag=="Traffic" )
		{
			checkVelocity =false;
			yield return new WaitForSeconds(0.1f);
			// checkVelocity was cleared before the wait, so lastVelocity still holds the velocity
			// from before the impact. For example, a drop of 5 over a 0.02 step gives 250, which
			// is a minor hit.
			acceleration = (rigidbody.velocity-lastVelocity) /Time.fixedDeltaTime;
			checkVelocity = true;
			if(acceleration.magnitude  > 350)
			{
				AudioSource.PlayClipAtPoint(majorCollisionSound, transform.position, Constants.soundVolume);							
				if(engineSmoke)
					engineSmoke.active= true;
				minorColls = 0;
				cameraShaker.Shake(0.04f);
				StartCoroutine_Auto(actionOnCollision(true));
				lifeDecrease();
				setPessangerColors();				
			}
			else if(acceleration.magnitude  > 90)
			{
				AudioSource.PlayClipAtPoint(minorCollisionSound,transform.position, Constants.soundVolume);	
				minorColls+=1;					
				cameraShaker.Shake(0.05f);
				healthRecoverBtn.SetActive(true);
				Handheld.Vibrate();
				// The fourth minor hit counts as a crash and resets the count.
				if(minorColls >=4)
				{
					StartCoroutine_Auto(actionOnCollision(true));	
					lifeDecrease();
					minorColls=0;										
				}
				setPessangerColors();				
			}
		}		
	}
	
	/// <summary>
	/// Runs every physics step while touching something. A near stop (below 0.1) counts as a crash,
	/// and the contact's tag sets onTrack for Update.
	/// </summary>
	public virtual void OnCollisionStay(Collision collisionInfo) {	
		if(canDetectCollision)
		if(rigidbody.velocity.magnitude <0.1f)
		{
			Debug.Log("Restart for zero velocity");
			StartCoroutine_Auto(actionOnCollision(true));
			lifeDecrease();
		}
		
   		if (collisionInfo.gameObject.tag == "Road")
			onTrack=true;
		else
			onTrack=false; 	
		
	}	
	
	
	public virtual void lifeDecrease () {
		healthRecoverBtn.SetActive(false);
	} 
	
	public virtual IEnumerator actionOnCollision (bool carSwitchOff) {
		
		// Sent blocks re-entry, so a call made during the sequence or its 3 s cooldown ends at
		// once.
		if(Sent)
		{
			yield break;
		}
		
		Handheld.Vibrate();
		
		Sent = true;		
		canDetectCollision = false;
		if(carSwitchOff)
		{
			GameObject.Find("MAIN").GetComponent<CarMain>().enabled= false;
		}
		this.car.steerInput = 0;
		this.car.motorInput = 0;
		Camera.main.GetComponent<CamSmoothFollow>().enabled=false;
		minorColls = 3;
		setPessangerColors();
		yield return new WaitForSeconds(0.5f);
		minorColls = 0;
		// The count is already zero here, so RecoverHealth takes it to -1, clamps it to 0,
		// destroys every object tagged Health and restores white.
		RecoverHealth();
		gameObject.SendMessage("ActionOnCollision");
		if(engineSmoke)
			engineSmoke.active= false;
		
		// Detection resumes before the 3 s wait, but Sent blocks another sequence until the wait
		// ends.
		canDetectCollision = true;
		yield return new WaitForSeconds(3);
		Sent = false;
		
		
	} 
	
	/// <summary>
	/// Counts above 3 match no branch and leave the colours unchanged.
	/// </summary>
	public virtual void setPessangerColors () {
		int  i = 0;
		if(minorColls==0)
		{
			for(i=0;i<pessangers.Length;i++)
			{			
				pessangers[i].color =  Color.white;
   			 	healthRecoverBtn.SetActive(false);
			}
		}
		else if(minorColls==1)
		{
			for(i=0;i<pessangers.Length;i++)
			{
				pessangers[i].color =  new Color(1f,0.84f,0,1f);				
				collidedOnce = true;
			}
		}
		else if(minorColls==2)
		{
			for(i=0;i<pessangers.Length;i++)
			{
				pessangers[i].color =  new Color(1f,0.51f,0,1f);				
				exceed1Coll = true;
			}
		}
		else if(minorColls==3)
		{
			for(i=0;i<pessangers.Length;i++)
			{
				pessangers[i].color =  new Color(1f,0.18f,0,1f);
				exceed2Coll= true;
			}
		}
		
   		
	} 	
	
	public virtual void RecoverHealth () {
		// Removes one damage step. At zero or below it also destroys every object tagged Health.
		minorColls--;
		if(minorColls <=0)
		{
			minorColls = 0;
			GameObject[] HealthObjects =  GameObject.FindGameObjectsWithTag("Health");			
			for (int i = 0 ; i < HealthObjects.Length ; i++)
			  GameObject.Destroy (HealthObjects[i]); 
		}
		
		setPessangerColors ();
		
	}
	
	public virtual void RecoverCompleteHealth () {
		minorColls = 0;
		
		
		setPessangerColors ();
		
		
	}
}
