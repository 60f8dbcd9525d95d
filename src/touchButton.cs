using UnityEngine;

/// <summary>
/// Base for the race buttons; subclasses provide the methods named in OnTouchDown and
/// OnTouchRelease.
/// </summary>
public class touchButton : MonoBehaviour {

	// Textures this button unit can use
	public Texture defaultTexture;
	public Texture pressedTexture;
	
	protected RaycastHit hit; // controlled by ray
	
	// Functions to call on click, hover, focus
	public string OnTouchDown;
	public string OnTouchRelease;

	public bool bVisible = true;
	public bool bRepeatButton;

	private bool bListen = true; // was on-click function triggered yet?
	private string lastSelection = string.Empty; // last item selected
	
	public static Ray ray; // ray linked to mouse position
	
	public Vector3 touch3dPos = Vector3.zero;
	public Camera GUICamera;

	private float fTouchDelay = 0.05f; // delay of touch_down call
	private GUIText debugMessage;

	public TYPE buttonType = TYPE.TOUCH;

	public enum TYPE {
		MOUSE,	// Mouse click
		TOUCH	// Touch Device
	};

	// Use this for initialization
	public virtual void Start () {

		// Overrides whatever is set in the inspector, so the MOUSE branch is never taken.
		buttonType = TYPE.TOUCH;

		if(defaultTexture != null){
			renderer.material.SetTexture("_MainTex", defaultTexture);
		}
		
		if(bVisible == false){
			Hide();
		} else {
			Show();
		}

		Input.multiTouchEnabled = true;
	}


	// Update is called once per frame
	public virtual void Update () {
		
		// if not listening, then do nothing
		if(bListen == false){
			// While paused by the touch delay, no release or texture reset happens either.
			return;
		}
		
		// if button is not activated, bail out
		if(bVisible == false){
			return;
		}


		// Call button calback repeatedly while it is pressed
		if(bRepeatButton == true){
			// Sets how long input is ignored after any ray hit: 0.05 s lets a held button fire
			// again about 20 times a second, 0.25 s allows about 4.
			fTouchDelay = 0.05f;		// fast while press and hold
		} else {
			fTouchDelay = 0.25f;		// click once
		}


		bool bGotTouch = false;
		int nTouchCount = Input.touchCount;
		
		switch(buttonType){
		
		case TYPE.MOUSE:

			ray = GUICamera.ScreenPointToRay(Input.mousePosition + new Vector3(0f, 0f, 100f));
			
			bGotTouch = hitTest();
			
			break;
			
		case TYPE.TOUCH:

			// support multitouch
			for(int t=0; t<nTouchCount; t++){
				
				Vector2 touchPos = Input.GetTouch(t).position;
				touch3dPos.x = touchPos.x;
				touch3dPos.y = touchPos.y;
				touch3dPos.z = 0f;
					
				ray = GUICamera.ScreenPointToRay(touch3dPos + new Vector3(0f,0f,100f));
				
				if(hitTest() == true){
					
					bGotTouch = true;
					// Returning here also skips the release block below, so a hit never triggers
					// OnTouchRelease in the same frame.
					return; // multi texture is slow. let's exit after first hit
				}

			}
			
			break;
		} // switch

		
		
		// A press ends once nothing touches the button any more; the release callback runs then.
		if(bGotTouch == false && lastSelection != string.Empty){
			lastSelection = string.Empty;

			// function to call on release
			if(OnTouchRelease.Trim() != string.Empty){
				Invoke(OnTouchRelease , 0f);
			}
			
			// make this button back
			renderer.material.SetTexture("_MainTex", defaultTexture);
		}
	}
	
	
	private bool hitTest(){
		
		
		// Any collider hit, even another button's, starts the listen cooldown.
		if(Physics.Raycast(ray, out hit)){
			
			
			// if button is not down for a fraction of sec
			// do not process touch, this will prevent false alarm 
			// when switches between multitouch
				bListen = false;
				Invoke("enableListen", fTouchDelay);
			
			if(hit.collider.name == gameObject.name){
				lastSelection = hit.collider.name;
				
				if(OnTouchDown.Trim() != string.Empty){
					switch(buttonType){
					case TYPE.TOUCH:
						Invoke(OnTouchDown, 0f);
						break;
					case TYPE.MOUSE:
						// For the mouse, being hovered is not enough; the left button must be held
						// down.
						if(Input.GetMouseButton(0)){
							Invoke(OnTouchDown , 0f);
						}
						break;
					}
				}

				// make this button hovering
				renderer.material.SetTexture("_MainTex", pressedTexture);
			
				
				return true;
				
			} 
			
		} 
		
		return false; 
		
	}
	


	private void enableListen () {
		bListen = true;
	}


	// enable and show
	public void Show(){
		bVisible = true;
		renderer.enabled = true;
	}
	
	// diable and hide
	public void Hide(){
		bVisible = false;
		renderer.enabled = false;
	}
}
