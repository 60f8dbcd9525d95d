using UnityEngine;
using System.Collections;

/// <summary>
/// Older button that casts a ray from the GUI camera at the mouse or each touch, switches textures
/// and calls methods by name through Invoke.
/// </summary>
public class buttonBehaviour : MonoBehaviour {

	// Textures this button unit can use
	public Texture defaultTexture;
	public Texture mouseOverTexture;
	public Texture pressedTexture;
	public Texture toolTipTexture;

	protected RaycastHit hit; // controlled by ray
	
	// Functions to call on click, hover, focus
	public string OnClick;
	public string OnHover;
	public string OnLostFocus;
	public string OnTouchDown;
	public string OnTouchRelease;
	
	public bool bVisible ; // is this button on?
	
	/// <summary>
	/// Cleared after a click and set again by enableListen 0.25 s later, so a second click within
	/// that window is ignored.
	/// </summary>
	private bool bListening = false; // was on-click function triggered yet?
	private bool bPressed = false; // is button pressed?
	private string lastSelection = string.Empty; // last item selected
	protected string lastHover = string.Empty;	// last item hovered
	
	public static Ray ray; // ray linked to mouse position
	private bool bShowTooltip = false; // show tooltip if any
	public Vector2 tooltipOffset; // how should tooltip be offset from mouse?
	
	public Vector3 touch3dPos = Vector3.zero;
	public Camera GUICamera;
	public bool bTouchButton;
	
	// Use this for initialization
	public virtual void Start () {

		if(defaultTexture != null){
			renderer.material.SetTexture("_MainTex", defaultTexture);
		}

		bListening = true;
		bPressed = false;

		if(bVisible == false){
			Hide();
		} else {
			Show();
		}
		
	}
	
	// Update is called once per frame
	void updateTexture () {


		if(bTouchButton == false){

			// Adding 100 on z moves the screen point away from the camera; the ray is built from
			// screen x and y only.
			ray = GUICamera.ScreenPointToRay(Input.mousePosition + new Vector3(0f, 0f, 100f));

		} else {

			// support multitouch
			int nTouchCount = Input.touchCount;

			if(nTouchCount > 0){

				// Stops at the first touch whose ray hits this button, so a second finger on
				// another spot cannot release it. A hidden button takes no touch.
				for(int t=0; t<nTouchCount && bVisible; t++){

					Vector2 touchPos = Input.touches[t].position;
					touch3dPos.x = touchPos.x;
					touch3dPos.y = touchPos.y;
					touch3dPos.z = 0f;


					ray = GUICamera.ScreenPointToRay(touch3dPos + new Vector3(0f,0f,100f));

					if(processRay() == true){
						break;
					}
                }
				
            } else {

               // With no touches at all the button is released and the frame ends before any mouse
               // handling runs.
               Invoke(OnTouchRelease , 0.01f);

               // cancel
				reset();
				
				if(defaultTexture != null){
					renderer.material.SetTexture("_MainTex", defaultTexture);
				}
				
				return;
				
			}
		}

		if(defaultTexture != null){
			renderer.material.SetTexture("_MainTex", defaultTexture);
		}
		


		if(bVisible == false){
			return;
		}


		// check if user is down
		if(Input.GetMouseButtonDown(0)){

			if(Physics.Raycast(ray, out hit)){

				if(hit.collider.name == gameObject.name){

					// Change color of clicked button
					bPressed = true;
					
					lastSelection = gameObject.name;
					lastHover = gameObject.name;
				} else {
					lastSelection = string.Empty;
				}
			}
			
		}

		if(Input.GetMouseButtonUp(0)){

			if(Physics.Raycast(ray, out hit)){


				if(hit.collider.name == gameObject.name){

					bPressed = false;

					if(bListening == true){


						// Invoke is driven by scaled time and would never fire while timeScale is
						// 0, so the click runs as a coroutine instead.
						if(Time.timeScale == 0){
							// use Corotines when game paused
							StartCoroutine(OnClick);
						} else {
							// normal scheduler
							if(OnClick.Trim().Length > 0){
								// Empty or whitespace names are skipped because Invoke needs a
								// real method name.
								Invoke(OnClick , 0.01f);
							}

							// prevent consequtive clicks
							if(!IsInvoking("enableListen")){
								Invoke("enableListen", 0.25f);
							}

							bListening = false;
							lastHover = gameObject.name;
						}
					
					}

				}

			} else {

				// cancel it
				bPressed = false;
			}
			
		} 


		// Runs after the click checks, so hover and focus textures override the default set above,
		// and the pressed texture below overrides both. Touches were already processed above.
		if(bTouchButton == false){
			processRay();
		}


		// if pressed, show it
		if(bPressed == true){
			if(pressedTexture != null){
				renderer.material.SetTexture("_MainTex", pressedTexture);
			}
		}
	}

	

	/// <summary>
	/// Returns true only when the ray hits a collider with this GameObject's name; colliders are
	/// matched by name, so two buttons sharing a name react together.
	/// </summary>
	private bool processRay(){

		bool bHit = false;


		if(Physics.Raycast(ray, out hit)){

			if(hit.collider.name == gameObject.name){

				if(bTouchButton){
					// Fires every frame the touch stays on the button, not only on first contact.
					Invoke(OnTouchDown, 0.01f);
				}


				if(OnHover.Trim().Length > 0){
					// activate hover instances
					Invoke(OnHover , 0f);
				}

				lastHover = gameObject.name;
				
				// make this button hovering
				if(mouseOverTexture != null){
					renderer.material.SetTexture("_MainTex", mouseOverTexture);
				}
				
				// show tooltip
				if(toolTipTexture != null){
					bShowTooltip = true;
				}

				bHit = true;
				
			} else {


				if(bTouchButton){

					// make this button back
					if(defaultTexture != null){
						renderer.material.SetTexture("_MainTex", defaultTexture);
					}

					Invoke(OnTouchRelease, 0.01f);
				}


				// Also fires every frame the ray hits some other collider, not just once on
				// leaving.
				if(OnLostFocus.Trim().Length > 0){
					// activate loose focus instances
					Invoke(OnLostFocus , 0f);
				}

				// hide tooltip
				bShowTooltip = false;
					
				reset();

				// make this button back
				if(defaultTexture != null){
					renderer.material.SetTexture("_MainTex", defaultTexture);
				}

			}
			
		} else {
			
			if(bTouchButton){
				Invoke(OnTouchRelease , 0.01f);
			}
			
			// hide tooltip
			bShowTooltip = false;
			
			// make this button back
			reset();
			
			if(defaultTexture != null){
				renderer.material.SetTexture("_MainTex", defaultTexture);
			}
		}


		return bHit;
	}


	void OnGUI () {
		
		if(bShowTooltip == true){
			// GUI coordinates start at the top left, so the tooltip is placed using the Event
			// mouse position rather than Input.mousePosition.
			GUI.DrawTexture(new Rect(Event.current.mousePosition.x - tooltipOffset.x , Event.current.mousePosition.y - tooltipOffset.y , toolTipTexture.width, toolTipTexture.height), toolTipTexture);
		}

	}
	
	// Update is called once per frame
	public virtual void Update () {
		updateTexture();

		// if pause, cancel listener delay
		if(Time.timeScale == 0){
			// While paused the click cooldown is dropped, because enableListen is scheduled with
			// Invoke and would not run.
			bListening = true;
		}
	}
	
	
	// reset all states
	protected void reset () {
		bPressed = false;
	}
	
	
	// enable and show
	public void Show(){
		bVisible = true;
		renderer.enabled = true;
		bListening = true;
	}
	
	// diable and hide
	public void Hide(){
		bVisible = false;
		renderer.enabled = false;
	}
	
	
	/// <summary>
	/// Coroutine that stops listening 0.3 s after it starts.
	/// </summary>
	public IEnumerator disableListen () {
		yield return new WaitForSeconds(0.3f);
		bListening = false;
		
	}
	
	
	private void enableListen () {
		bListening = true;
	}
	
}
