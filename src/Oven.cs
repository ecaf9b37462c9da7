/*
 * Runs an oven model: drawer and door moves tweened with iTween, a switch whose texture shows on
 * or off, a fan and inner glow driven each frame while baking, and an LCD countdown. Openings
 * chain through tween callbacks: OpenDoor leads to OpenDrawer and OnDrawerOpen, and CloseDrawer
 * leads to CloseDoor and OnDoorClose. Touches and the switch only raise events; a listener decides
 * what happens and calls StartBaking, StopBaking and the button methods. Initialization has to run
 * before baking so the food's blend speed is set, and PutStuffOnDrawer resets the timer for each
 * new item.
 */
using UnityEngine;

public class Oven : MonoBehaviour {
	
	public float startChangeColorTime;
	public float bakeFinishTime;
	public float smokeAppearTime;

	/// <summary>
	/// The switch's touch detector; its collider is also the one that EnableButton and
	/// DisableButton toggle.
	/// </summary>
	public UnityInputDetectorBehaviour ovenSwitchCollider;

	public Transform ovenInner;
	public Transform drawer;
	public Transform fan;
	public Transform door;
	public Transform ovenSwitch;

	public Transform drawerOpenPosition;
	public Transform drawerClosePosition;

	public Texture switchOnTexture;
	public Texture switchOffTexture;
	
	public tk2dTextMesh lcd;
	
	public AudioVolumeControl openDoorSound;
	public AudioVolumeControl closeDrawerSound;
	public AudioVolumeControl closeDoorSound;
	public AudioVolumeControl clickButtonSound;
	public AudioVolumeControl buttonHintSound;
	public AudioVolumeControl ovenStartSound;
	public AudioVolumeControl bakeDoneSound;
	public AudioVolumeControl openDrawerSound;
	public delegate void OvenHandler ();
	public delegate void OvenBakingHandler (float materialBlendDegree);

	public event OvenHandler OnDrawerOpen;
	public event OvenHandler OnDrawerTouched;
	public event OvenHandler OnSwitchTouched;
	public event OvenHandler OnSwitchOn;
	public event OvenHandler OnSwitchOff;
	public event OvenHandler StartSmoke;

	public event OvenHandler OnBakeFinish;
	public event OvenHandler OnDoorClose;
	public event OvenBakingHandler OnBaking;

	/// <summary>
	/// Renderers of the item last put on the drawer, handed out by GetStuffOnDrawer.
	/// </summary>
	private Renderer [] bakeRenderer;

	
	/// <summary>
	/// True between StartBaking and StopBaking; Update bakes only while it is set.
	/// </summary>
	private bool started;
	private bool doorIsOpen;
	
	/// <summary>
	/// Food bake progress sent through OnBaking. It grows from 0 by blendChangeSpeed per second
	/// once bakeTime passes startChangeColorTime.
	/// </summary>
	private float materialBlendDegree;
	private float blendChangeSpeed;
	private float bakeTime;

	private Transform stuffOnDrawer;
	private Transform stuffParent;
	
	private float fanTurningSpeed;
	/// <summary>
	/// The oven's own red glow, from 0 to 1, kept apart from materialBlendDegree. It eases up while
	/// baking and back down when stopped.
	/// </summary>
	private float materialBlend;
	
	void Start () {
		ovenSwitch.renderer.material.mainTexture = switchOffTexture;
		DisableButton();
		ovenSwitchCollider.OnTouch += OnTouch;
		// The same handler serves the switch and the oven's own detector; OnTouch tells them apart
		// by the touch source.
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}
	
	void Update () {
		if(started) Baking();
		
		// Once stopped, the fan loses 0.2 speed per frame and the glow eases back toward 0.
		if(!started)
			if(fanTurningSpeed > 0) SlowDownFan();
		
		if(!started)
			if(materialBlend > 0) {
				// Each frame closes 0.5 times deltaTime of the remaining gap, so the fade slows as
				// it nears 0.
				materialBlend = Mathf.Lerp(materialBlend, 0, 0.5f * Time.deltaTime);
				ChangeOvenTextureColor(materialBlend);
			}
	}
	
	public void Initialization () {
		// Example: startChangeColorTime 5 and bakeFinishTime 15 give 0.1 per second, so
		// materialBlendDegree reaches 1 at bake finish.
		blendChangeSpeed = 1 / (bakeFinishTime - startChangeColorTime);
	}

	public void PutStuffOnDrawer(GameObject stuff)
	{
		bakeTime = 0;
		materialBlendDegree = 0;
		
		// Keeps the old parent so OnOpenDrawerFinish can hand the item back once the drawer is
		// out. Until then the item moves with the drawer.
		stuffParent = stuff.transform.parent;
		stuff.transform.parent = drawer;
		stuffOnDrawer = stuff.transform;

		bakeRenderer = stuff.GetComponentsInChildren<Renderer>();
	}

	public Vector3 GetStuffOnDrawerPosition()
	{
		return drawer.transform.position;
	}

	public void OpenDrawer(){
		openDrawerSound.audio.Play ();
		// The switch stops taking touches while the drawer is out.
		ovenSwitchCollider.collider.enabled = false;
		// Stops a close that is still running so the two moves do not fight; CloseDrawer does the
		// same in reverse.
		iTween.StopByName(drawer.gameObject, "closedrawer");
		iTween.MoveTo(drawer.gameObject, iTween.Hash("name", "opendrawer",
		                                                        "position", drawerOpenPosition.position, 
		                                                        "easetype", iTween.EaseType.linear,
		                                                       "time", 0.5f, "oncomplete", "OnOpenDrawerFinish", "oncompletetarget", gameObject));
	}
	
	private void OnOpenDrawerFinish () {
		if (stuffOnDrawer != null)
		{

			// Restores the item's earlier parent so later drawer moves leave it behind.
			stuffOnDrawer.parent = stuffParent;
			stuffOnDrawer = null;
		}
		if (OnDrawerOpen != null)
			OnDrawerOpen();
	}
	
	public void CloseDrawer(){
		closeDrawerSound.audio.Play ();
		iTween.StopByName(drawer.gameObject, "opendrawer");
		iTween.MoveTo(drawer.gameObject, iTween.Hash("name", "closedrawer",
		                                                        "position", drawerClosePosition.position, 
		                                                        "easetype", iTween.EaseType.linear,
		                                                        "time", 0.5f, "oncomplete", "OnCloseDrawerFinish", "oncompletetarget", gameObject));
	}

	public void StopDoorITween(){
		iTween.StopByName(door.gameObject, "opendoor");
		iTween.StopByName(door.gameObject, "closedoor");
	}
	
	/// <summary>
	/// Closing the drawer always goes on to close the door, which then raises OnDoorClose.
	/// </summary>
	private void OnCloseDrawerFinish(){
		CloseDoor();
	}
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		// A touch on the oven's own collider means the drawer; any other source is taken as the
		// switch.
		if (touch.source.gameObject == gameObject)
		{
			if (OnDrawerTouched != null)
				OnDrawerTouched();
		}
		else
		{
			if (OnSwitchTouched != null)
				OnSwitchTouched();
		}
    }

	public void TurnSwitch()
	{
		clickButtonSound.audio.Play ();

        // Only raises the event; started changes when a listener calls StartBaking or StopBaking.
        if (!started)
        {
			if (OnSwitchOn != null)
				OnSwitchOn();
        }
        else
        {
			if (OnSwitchOff != null)
				OnSwitchOff();
        }
	}
	
	public void StartBaking()
	{
		ovenStartSound.audio.Play ();
		ButtonLightOn();
		started = true;
	}
	
	public void StopBaking()
	{
		ovenStartSound.audio.Stop ();
		ButtonLightOff();
		started = false;
	}

	public void StartButtonBlinking()
	{
		buttonHintSound.audio.Play ();
		ToggleLightOn();
	}	
	/// <summary>
	/// ToggleLightOn and ToggleLightOff reschedule each other every 0.1 seconds, so the blink runs
	/// until StopButtonBlinking cancels both.
	/// </summary>
	void ToggleLightOn()
	{
		ButtonLightOn();
		Invoke("ToggleLightOff", 0.1f);
	}
	
	void ToggleLightOff()
	{
		ButtonLightOff();
		Invoke("ToggleLightOn", 0.1f);
	}

	/// <summary>
	/// Whichever texture was set last stays on the switch after cancelling.
	/// </summary>
	public void StopButtonBlinking()
	{
		CancelInvoke("ToggleLightOn");
		CancelInvoke("ToggleLightOff");
		CancelInvoke("ToggleLightOn");
		CancelInvoke("ToggleLightOff");
	}

	
	public void EnableButton()
	{
		ovenSwitchCollider.collider.enabled = true;
	}
	
	public void DisableButton()
	{
		ovenSwitchCollider.collider.enabled = false;
	}
	
	private void ButtonLightOn()
	{
		ovenSwitch.renderer.material.mainTexture = switchOnTexture;
	}
	
	private void ButtonLightOff()
	{
		ovenSwitch.renderer.material.mainTexture = switchOffTexture;
	}
	
	private void Baking () {
		TurnFan();
		ChangeTextureToRed();
		
		bakeTime += Time.deltaTime;
		// StartSmoke, OnBaking and OnBakeFinish fire on every frame past their times, not once. A
		// finish listener has to call StopBaking to end the repeats.
		if (bakeTime > smokeAppearTime)
			if (StartSmoke != null)
				StartSmoke();

		if(bakeTime > startChangeColorTime)	{
			materialBlendDegree += blendChangeSpeed * Time.deltaTime;
			if (OnBaking != null)
				OnBaking(materialBlendDegree);
		}
		if(bakeTime > bakeFinishTime)
			BakingFinish();

		RefreshLcd();
	}
	
	private void RefreshLcd()
	{
		// Example: bakeFinishTime 20 and bakeTime 13.4 leave 6.6, which is under 9, and 20 minus
		// 13 shows 00:07; 35 seconds left shows 00:35. Both times are truncated before
		// subtracting, and 60 or more seconds left leaves the text as it was. Commit rebuilds the
		// mesh with the new text.
		if(bakeFinishTime - bakeTime < 9) {
			lcd.text = "00:0" +  ((int)bakeFinishTime - (int)bakeTime);
			lcd.Commit();

		} else if(bakeFinishTime - bakeTime < 60) {
			lcd.text = "00:" +  ((int)bakeFinishTime - (int)bakeTime);
			lcd.Commit();
		}
	}
	
	public void ResetLcd()
	{
		lcd.text = "00:00";
		lcd.Commit();
	}

	public Renderer [] GetStuffOnDrawer()
	{
		return bakeRenderer;
	}
	
	private void BakingFinish()
	{
		bakeDoneSound.audio.Play ();
		if (OnBakeFinish != null)
			OnBakeFinish();
	}

	public void VoidDrawerClose() {
		// The oven's own collider is the drawer touch source, so disabling it keeps touches from
		// closing the drawer.
		this.collider.enabled = false;
	}
	
	public void AllowDrawerClose() {
		this.collider.enabled = true;
	}

	
	private void TurnFan()
	{
		// Speed climbs 0.2 per frame up to about 30, which is near 3000 degrees per second after
		// about 150 frames.
		if(fanTurningSpeed < 30) fanTurningSpeed += 0.2f;
		fan.transform.Rotate(fan.transform.forward, (fanTurningSpeed * Time.deltaTime) * 100);
		ProtectFanYRotation();
	}
	
	private void SlowDownFan()
	{
		fanTurningSpeed -= 0.2f;
		fan.transform.Rotate(fan.transform.forward, (fanTurningSpeed * Time.deltaTime) * 100);
		ProtectFanYRotation();
	}
	
	private void ProtectFanYRotation()
	{
		// Zeroes the Euler y after each spin step so the fan stays aligned on that axis.
		Vector3 fanRotationAngle = fan.transform.rotation.eulerAngles;
		fanRotationAngle.y = 0;
		
		fan.transform.rotation = Quaternion.Euler(fanRotationAngle);
	}
	
	
	public void OpenDoor()
	{
		openDoorSound.audio.Play ();
		doorIsOpen = true;

		// Snapping to the closed pose first makes each opening start from the same angle, even if
		// a close was cut short.
		door.transform.localRotation = Quaternion.Euler (new Vector3 (270, 360, 0));
		
		iTween.StopByName(door.gameObject, "closedoor");
		// iTween RotateBy counts in full turns, so 0.25 is a quarter turn about local x.
		iTween.RotateBy(door.gameObject, iTween.Hash("name", "opendoor", "x", 0.25F, 
		                                                         "easetype", iTween.EaseType.linear,
		                                                        "time", 0.5f, "space", Space.Self, "oncomplete", "OnOpenDoorFinish", "oncompletetarget", gameObject));

	}
	
	private void CloseDoor()
	{
		closeDoorSound.audio.Play ();
		doorIsOpen = false;
		
		// Snaps to the open pose, then turns back a quarter turn, mirroring OpenDoor.
		door.transform.localRotation = Quaternion.Euler (new Vector3 (360, 360, 0));
		
		iTween.StopByName(door.gameObject, "opendoor");
		iTween.RotateBy(door.gameObject, iTween.Hash("name", "closedoor", "x", -0.25F, 
		                                                          "easetype", iTween.EaseType.linear,
		                                                         "time", 0.5f, "space", Space.Self, "oncomplete", "OnCloseDoorFinish", "oncompletetarget", gameObject));
	}
	
	private void ChangeTextureToRed ()
	{
		materialBlend = Mathf.Lerp(materialBlend, 1, 0.5f * Time.deltaTime);
		ChangeOvenTextureColor(materialBlend);
	}
	
	private void ChangeOvenTextureColor(float materialBlend)
	{
		// Every piece reads _Blend from its shader; the door's tinted part is its first child.
		ovenInner.renderer.material.SetFloat("_Blend", materialBlend);
		drawer.renderer.material.SetFloat("_Blend", materialBlend);
		fan.renderer.material.SetFloat("_Blend", materialBlend);
		door.GetChild(0).renderer.material.SetFloat("_Blend", materialBlend);
	}
	
	/// <summary>
	/// A fully open door leads straight into opening the drawer.
	/// </summary>
	private void OnOpenDoorFinish () {
		OpenDrawer();
	}
	
	private void OnCloseDoorFinish() {
		

		if (OnDoorClose != null)
			OnDoorClose();
	}

	public bool DoorIsOpen()
	{
		return doorIsOpen;
	}

	public void DrawerShakeAnimation()
	{
		drawer.animation.Play("ovenanimationshake");
	}

	public void StopDrawerAnimation()
	{
		// Rewind and Sample apply the first frame before Stop, so a cut-off shake leaves the
		// drawer in its rest pose.
		drawer.animation.Rewind();
		drawer.animation.Sample();
		drawer.animation.Stop();
	}
}
