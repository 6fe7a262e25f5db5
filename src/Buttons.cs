using UnityEngine;
using System;

/// <summary>
/// Sprite button driven by touch on Android and iPhone and by the left mouse button elsewhere. It
/// raycasts through cam against its own collider, and the click event fires only when both the
/// press and the release hit this transform.
/// </summary>
public class Buttons : MonoBehaviour {

	public Sprite		texture1;												// Texture - normal
	public Sprite		texture2;												// Texture - texture2
	
	public bool			hasTexture;												// Texture switch
	public float		offsetX					=	0.5f;							// Zoom in & out effect - X
	public float		offsetY					=	0.5f;							// Zoom in & out effect - Y
	public int 			DefaultScreenHeight		=	480;							// Define default screen resolution
	public int 			DefaultScreenWidth		=	800;							// Define default screen resolution
	public bool			MultiresPosition 		= 	true;							// Multi resolution position
	public bool			MultiresScale     		=	true;							// Multi resolution scale
	public int			Tagging;

	private bool		isTouchDown;											// Touch sense checker
	private bool		disabled;												// Disable this control using GUI
	private SpriteRenderer 	render;												// Setup render GUI component
	public Camera 		cam;													// This control's camera
	private Transform 	selected;												// Selected control
	private int			fingerId;												// Finger that pressed this control
	private float		restScaleX;												// Rest scale that a release restores - X
	private float		restScaleY;												// Rest scale that a release restores - Y

	private bool		isActive				=	true;							// Indicate is this GUI element active or not.

	public bool			maintainAspectRation;								// To maintain aspect ration


	public event Action<GameObject> TouchDown_Click_Event;						// Touch Down/Click Event - an event function that will return this gameobject
	
	// Use this for initialization
	void Start () {
		if (cam == null) {
			// Fallback when no camera is assigned. A scene without an object tagged "HUDCamera"
			// throws here.
			cam	=	GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}

		// Detect the multi Resolution and then set the position and scale.
		if (MultiresScale && MultiresPosition) {
			// Resizing runs before restScaleX and restScaleY are captured, so the press animation
			// shrinks from the adapted size and returns to it.
			makeMultiresolution(true, true);
		} else if (MultiresPosition) {
			makeMultiresolution(false, true);
		} else if (MultiresScale) {
			makeMultiresolution(true, false);
		}

		// Rest scale that every release animation restores. Later scale changes made outside this
		// script are overwritten on the next release.
		restScaleX	=	this.transform.localScale.x;
		restScaleY	=	this.transform.localScale.y;

		render	=	this.gameObject.GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Enables or disables input handling for this control.
	/// </summary>
	public void SetActive(bool s)
	{
		isActive = s;
	}

	public bool GetActive()
	{
		return isActive;
	}

	/// <summary>
	/// Will prevent mouse down/click of this control.
	/// </summary>
	public void SetDisable(bool s)
	{
		disabled = s;
	}

	public bool isDisabled()
	{
		return disabled;
	}

	public void Normal()
	{
		if(hasTexture)
			render.sprite = texture1;
	}

	public void Selected()
	{
		if(hasTexture)
			render.sprite = texture2;
	}
	
	// call in every frame if control is not destroyed
	void Update () {
		if(isActive)
		{
			Ray rays;
			RaycastHit hit;
			Vector2 position = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			
			if (Application.platform == RuntimePlatform.Android ||
			    Application.platform == RuntimePlatform.IPhonePlayer) {
				for(int i = 0 ; i < Input.touchCount ; ++i){
					Touch touch = Input.GetTouch(i);
					
					rays = cam.ScreenPointToRay( touch.position );
					// MouseDown
					if(touch.phase == TouchPhase.Began)
						if( Physics.Raycast(rays,out hit,100) && hit.collider.transform == transform ) {
							selected	=	transform;
							fingerId	=	touch.fingerId;
							isTouchDown	=	true;
							if(!disabled)
							{
								if(hasTexture)
									render.sprite = texture2;
								// The offsets are subtracted in scale units, not as a proportion.
								// With the default 0.5, a rest scale of 1.2 shrinks to 0.7, and a
								// rest scale of 0.5 or less collapses to zero or flips.
								iTween.ScaleTo(this.gameObject, iTween.Hash("x", restScaleX - offsetX, "y", restScaleY - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
							}
						}
					
					// MouseDrag
					if(touch.phase == TouchPhase.Moved)
						if(selected)
						{
							if(!disabled)
							{
								if( Physics.Raycast(rays,out hit,100) && selected == hit.collider.transform ) {
									if(isTouchDown)
									{
										if(hasTexture)
											render.sprite = texture2;
										iTween.ScaleTo(this.gameObject, iTween.Hash("x", restScaleX - offsetX, "y", restScaleY - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
									}
									else
									{
										iTween.ScaleTo(this.gameObject, iTween.Hash("x", restScaleX, "y", restScaleY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
									}
								}
							}
							
						}
					
					// MouseUp
					if(touch.phase == TouchPhase.Ended)
						if(selected && touch.fingerId == fingerId){
							// While disabled, the shrink, the texture swap and the click event are
							// skipped.
							if(isTouchDown)
							{
								isTouchDown	=	false;
								
								if(!disabled)
								{
									iTween.ScaleTo(this.gameObject, iTween.Hash("x", restScaleX, "y", restScaleY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
									if(hasTexture)
										render.sprite = texture1;
								}
							}
							
							// A release over another object, or over nothing, cancels the click.
							// With no subscribers nothing is raised.
							if( Physics.Raycast(rays,out hit,100) && TouchDown_Click_Event != null && !disabled ) {
								if(selected == hit.collider.transform){
									TouchDown_Click_Event(this.gameObject);
								}
							}
							
							// Cleared so later frames do not treat stale input as a drag or a
							// release on this button.
							selected	=	null;
						}
				}
			} else {
				// GetMouseButton is also true on the press frame, so the hold branch below
				// re-issues the shrink in the same frame.
				if(Input.GetMouseButtonDown(0)){
					if( Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out hit,100) && hit.collider.transform == transform ) {
						selected	=	transform;
						isTouchDown	=	true;
						if(!disabled)
						{
							if(hasTexture)
								render.sprite = texture2;
							iTween.ScaleTo(this.gameObject, iTween.Hash("x", restScaleX - offsetX, "y", restScaleY - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
						}
					}
				}
				
				if(Input.GetMouseButton(0)){
					if(selected)
					{
						if(!disabled)
						{
							if( Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out hit,100) && selected == hit.collider.transform ) {
								if(isTouchDown)
								{
									if(hasTexture)
										render.sprite = texture2;
									iTween.ScaleTo(this.gameObject, iTween.Hash("x", restScaleX - offsetX, "y", restScaleY - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
								}
								else
								{
									iTween.ScaleTo(this.gameObject, iTween.Hash("x", restScaleX, "y", restScaleY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
								}
							}
						}
						
					}
				} else if(Input.GetMouseButtonUp(0)) {
					if(selected){
						if(isTouchDown)
						{
							isTouchDown	=	false;
							
							if(!disabled)
							{
								iTween.ScaleTo(this.gameObject, iTween.Hash("x", restScaleX, "y", restScaleY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));	
								if(hasTexture)
									render.sprite = texture1;
							}
						}
						
						if( Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out hit,100) && TouchDown_Click_Event != null && !disabled ) {
							if(selected == hit.collider.transform){
								TouchDown_Click_Event(this.gameObject);
							}
						}
						
						selected	=	null;
					}
				}
			}
		}
	}
	
	
	
	Rect createRect() {
		// The y value is flipped with Screen.height - y to convert screen space (origin
		// bottom-left) into GUI space (origin top-left).
		return new Rect (cam.WorldToScreenPoint(transform.position).x - Utils1.getX(render.sprite.rect.width) / 2f, Screen.height - cam.WorldToScreenPoint(transform.position).y - Utils1.getY(render.sprite.rect.height) / 2f, Utils1.getX(render.sprite.textureRect.width), Utils1.getY(render.sprite.textureRect.height));
	}

	/// <summary>
	/// Make Multi Resolution GUI with just a simple function.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale, bool MultiresPosition) {
		float currentScreenWidth	=	Screen.width;
		float currentScreenHeight	=	Screen.height;
		float xscale 				= 	transform.localScale.x;							// Get The Scale Number - Scale X
		float yscale 				= 	transform.localScale.y;							// Get The Scale Number - Scale Y
		// Multiplying before dividing keeps this in float. Writing DefaultScreenHeight /
		// DefaultScreenWidth first would be integer division and yield 0. Example at 800x480
		// defaults on a 1920x1080 screen: 1 * 0.6 * 1.778 gives about 1.067.
		float buff					= 	xscale * DefaultScreenHeight / DefaultScreenWidth;// Force To Recalibrate Ratio - Step 1 - Can be omitted if define default resolution is ratio is the same.
				float buff2					= 	yscale * DefaultScreenHeight / DefaultScreenWidth;// Force To Recalibrate Ratio - Step 1 - Can be omitted if define default resolution is ratio is the same.
		float scalefx				= 	buff * currentScreenWidth / currentScreenHeight;
				float scalefy					= 	buff2 * currentScreenWidth / currentScreenHeight;
		
		

		// Scale the control.
		if(MultiresScale)
		{
			// Without maintainAspectRation, only the width follows the screen aspect, and the
			// height keeps its authored value.
			if(!maintainAspectRation)
			transform.localScale	=	new Vector3(scalefx, transform.localScale.y, transform.localScale.z);
					else
						transform.localScale	=	new Vector3(scalefx, scalefy, transform.localScale.z);
		}
		//Fix the position of the control
		if(MultiresPosition)
		{
			// Only x is moved, by the same aspect factor as the scale. An x of 5 becomes about
			// 5.33 on a 1920x1080 screen, and y is left unchanged.
			float xposition		=	transform.localPosition.x * DefaultScreenHeight / DefaultScreenWidth * currentScreenWidth / currentScreenHeight;
			transform.localPosition	=	new Vector3(xposition, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
