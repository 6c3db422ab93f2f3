/*
 * Orbits the camera around its parent pivot. A horizontal drag turns the pivot's Y angle, a
 * vertical drag tilts its Z angle, and pinch, mouse wheel or double tap zoom by moving the camera
 * along its local X. Gesture handlers only set speeds; Update applies and decays them every frame,
 * so motion coasts to a stop. An intro coroutine keeps input off, tweens the pivot to a fixed
 * pose, then turns input on unless a popup is open, and raises OnIntroDone. After idleTimerMax
 * seconds without gesture input the pivot spins slowly on its own.
 */
using UnityEngine;
using System.Collections;

public class scr_orbitCamera : MonoBehaviour {
	
	public float speedModifierX = 0.25f;
	public float speedModifierY = 0.25f;
	public float zoomModifier = 5;
	public float zoomModifierPinch = 1;
	public float zoomModPC = 20;

	private float introTransitionTime = 3;
	public float minZoom = -15;
	/// <summary>
	/// The camera sits at negative local X, so minZoom is the far end and maxZoom the near end.
	/// </summary>
	public float maxZoom = -4.24f;
	public float cameraHeightCap;

	private float idleTimerMax = 120;
	private float idleTurnSpeed = 1;

	private bool inputing;
	private float idleTimer;
	
	private Transform transform;
	private Transform parent;
	
	private float orbitSpeedX;
	private float orbitSpeedY;
	private float zoomSpeed;

	private bool isActive;

	public event System.Action OnIntroDone;

	void Start () {
		
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		transform = GetComponent<Transform>();
		
		parent = transform.parent;

		StartCoroutine(DoIntro());

		IT_Gesture.instance.defaultDPI = Screen.dpi;

	}

	IEnumerator DoIntro() {

		SetActive(false);

		yield return new WaitForSeconds(2.5f);

		iTween.MoveTo(parent.gameObject, iTween.Hash("position", new Vector3(0, 1.3f, -8.7f), "time", introTransitionTime, "easetype", iTween.EaseType.easeInOutSine));
		iTween.RotateTo(parent.gameObject, iTween.Hash("rotation", new Vector3(0, 0, -20), "time", introTransitionTime, "easetype", iTween.EaseType.easeInOutSine));

		yield return new WaitForSeconds(introTransitionTime);

		// A popup opened during the intro keeps input off; closing it turns input on.
		SetActive(!FindObjectOfType<scr_popupHandler>().IsActive());

		if(OnIntroDone != null) {
			OnIntroDone();
		}

	}
	
	void OnEnable () {
		IT_Gesture.onDraggingE += OnDragging;
		IT_Gesture.onPinchE += OnPinch;
		IT_Gesture.onDoubleTapE += OnDoubleTap;
	}

	void OnDisable() {
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onPinchE -= OnPinch;
		IT_Gesture.onDoubleTapE -= OnDoubleTap;
	}

	void OnDoubleTap(Vector2 pos) {
		
		if(!isActive) return;

		Debug.Log("Double tap");

		float currentZoom = transform.localPosition.x;

		float minDistance = Mathf.Abs(Mathf.Abs(currentZoom) - Mathf.Abs(minZoom));
		float maxDistance = Mathf.Abs(Mathf.Abs(currentZoom) - Mathf.Abs(maxZoom));

		// Jumps far only when clearly nearer the near end. Example: at -5, the distances are 10
		// and 0.76, so it goes to -15. At -10 they are 5 and 5.76, so it goes to -4.24.
		if(minDistance - 2.5f> maxDistance) {
			Vector3 localPosition = transform.localPosition;
			transform.localPosition = new Vector3(minZoom, localPosition.y, localPosition.z);
		} else {
			Vector3 localPosition = transform.localPosition;
			transform.localPosition = new Vector3(maxZoom, localPosition.y, localPosition.z);
		}
		SetInputing();

	}

	void OnPinch (PinchInfo pinchInfo) {

		if(!isActive) return;

		// Pinch accumulates into zoomSpeed with the opposite sign to the mouse wheel.
		zoomSpeed -= pinchInfo.magnitude * zoomModifierPinch;
		SetInputing();

	}
	
	void OnDragging(DragInfo dragInfo) {

		if(!isActive) {
			orbitSpeedX = 0;
			orbitSpeedY = 0;
			return;
		}

		dragInfo.delta /= IT_Gesture.GetDPIFactor();

		// A drag sets the speeds outright rather than adding to them; Update then decays them.
		orbitSpeedX = dragInfo.delta.x * speedModifierX;
		orbitSpeedY = dragInfo.delta.y * speedModifierY;
		SetInputing();

	}

	void Update () {

		if(!isActive) return;

		// With the defaults, each wheel unit adds 5 * 20 = 100 to zoomSpeed. The wheel never calls
		// SetInputing, so it does not reset the idle timer.
		zoomSpeed += Input.mouseScrollDelta.y * (zoomModifier * zoomModPC);

		Vector3 localPosition = transform.localPosition;

		float currentZoom = localPosition.x;

		// Example: zoomSpeed 100 at 60 fps moves the camera about 100 * 0.0167 * 0.1 ≈ 0.17 units
		// this frame.
		currentZoom += zoomSpeed * Time.deltaTime * 0.1f;

		currentZoom = Mathf.Clamp(currentZoom, minZoom, maxZoom);

		transform.localPosition = new Vector3(currentZoom, localPosition.y, localPosition.z);
						
		Vector3 angles = parent.eulerAngles;

		float yRot = angles.y;
		
		yRot+= orbitSpeedX * Time.deltaTime;
		
		angles.y = yRot;
						
		float zRot = angles.z;
		
		zRot =  ClampAngle(zRot + orbitSpeedY * Time.deltaTime, -40, cameraHeightCap);
		
		angles.z = zRot;
		
		parent.eulerAngles = angles;
						
		// At 60 fps this multiplies yaw and zoom speed by about 0.917 (1 - 5/60) per frame, and
		// tilt speed by 0.95.
		orbitSpeedX *= (1 - (Time.deltaTime * 5));
		orbitSpeedY *= (1 - (Time.deltaTime * 3));

		zoomSpeed *= (1 - (Time.deltaTime * 5));

		if(!inputing) {
			idleTimer += Time.deltaTime;
		} else {
			idleTimer = 0;
		}

		// Each frame while idle, the yaw speed is overwritten with idleTurnSpeed after the decay,
		// until a gesture resets idleTimer.
		if(idleTimer >= idleTimerMax) {

			orbitSpeedX = idleTurnSpeed;

		}

		// Cleared every frame, so inputing reflects only handler calls made since the previous
		// Update.
		inputing = false;
		
	}

	void SetInputing() {
		inputing = true;
	}


		
	/// <summary>
	/// Wraps the value to -180..180 around clampAroundAngle, clamps it, then adds 360. Example: 350
	/// → 170 → -10 stays -10 → 350. Another example: 300 → 120 → -60 clamps to -40 → 320.
	/// </summary>
	float ClampAngle (float currentValue, float minAngle, float maxAngle, float clampAroundAngle = 0){
		
		float valueJump = currentValue - (clampAroundAngle + 180);
		
		while (valueJump < 0) {
			valueJump += 360;
		}
		
		valueJump = Mathf.Repeat (valueJump, 360);
		
		return Mathf.Clamp (valueJump - 180, minAngle, maxAngle) + 360 + clampAroundAngle;
		
	}

	public void SetActive(bool to) {

		isActive = to;

	}
	
}
