/*
 * Moves a camera after Globals.instance.car and drags the parallax layers and yFollow objects
 * along with it. _Start must run first: it registers the script in Globals, finds the layers under
 * the object tagged Parallax, records the yFollow base heights, and sets the bounds from
 * EditorLoop or GameLoop. zoomIn and updateCamera each build a damped target from the car's height
 * and x velocity, clamp it, write the position, then call cameraParallax. Shake, updateCamera and
 * resetCamera share the shake fields and the rotation.
 */
using UnityEngine;
using System;
using System.Collections;

public class CameraFollow : MonoBehaviour {
    Transform sky;
    Transform tower;
    Transform city;
    Transform DarkGround;
    Transform LightGround;
    Transform clouds;
    Transform fog;
    //---------------
    public float introTime = 0.0f;
    private float previousCamShift = 0.0f;
    /// <summary>
    /// This is the Time.time of the last zoomIn call that moved the camera. zoomIn reports it is
    /// done only once restTime seconds have passed since then.
    /// </summary>
    private float currentZoomTime = 0;
    public float xmultiplier = .75f;
    public float y_distance = 10.0f;
    public float y_damping = 2.0f;
    public float x_damping = 3.0f;
    public float z_distance;
    public float z_damping = 4.0f;
	/// <summary>
	/// minX is kept from the inspector. maxX, minY and maxY are overwritten in _Start from the
	/// level's extents, widened by 31.
	/// </summary>
	public float minX = 5,maxX = 400;
	public float minY=-1000, maxY=4000;
    public float restTime = 0.5f;
    private float current_speed;
    //Shake
    private bool shaking = false;
    /// <summary>
    /// While shake_intensity is above 0, each updateCamera call jitters the camera and then lowers
    /// the intensity by shake_decay. With the defaults in Shake(), 0.03 less 0.002 per call, this
    /// lasts about 15 frames.
    /// </summary>
    public float shake_decay;
    public float shake_intensity;
    private Vector3 originPosition;
    /// <summary>
    /// The shake jitter is built around this rotation, captured when Shake is called.
    /// </summary>
    private Quaternion originRotation;
    //Camera Position
    private float currentHeight = 0.0f;
    private float wantedHeight = 0.0f;
    private float wantedDepth = 0.0f;
    private float vel = 0.0f;
    private float camMove = 0.0f;
    private float currentSide = 0.0f;
    //Hud Camera
    private GameObject hud_camera;
    //
    private TowerOffset to;
    /// <summary>
    /// Each layer's scroll component supplies moveX and moveY offsets and a skip flag that
    /// cameraParallax reads.
    /// </summary>
    private CarOffsetParallaxScroll DG_CarOffsetParallaxScroll;
    private CarOffsetParallaxScroll LG_CarOffsetParallaxScroll;
    private CarOffsetParallaxScroll city_CarOffsetParallaxScroll;
    private CarOffsetParallaxScroll fog_CarOffsetParrallaxScroll;
    private CarOffsetParallaxScroll clouds_CarOffsetParrallaxScroll;
    //

	ArrayList yFollowObjs;
	ArrayList FollowObjs_Y;
    /// <summary>
    /// Unity calls Start, not _Start, so this must be invoked explicitly. It must run before
    /// updateCamera, zoomIn or resetCameraPosition, because they read the layers, the yFollow lists
    /// and hud_camera that it fills.
    /// </summary>
    public void _Start() {
        Globals.instance.cameraScript = this;
        GameObject go = GameObject.FindGameObjectWithTag("Parallax");
        // sky is looked up without a check, so the Parallax object needs a child named sky. The
        // other layers stay null when absent, and cameraParallax skips them.
        sky = go.transform.FindChild("sky").transform;
        if (go.transform.FindChild("tower")) { tower = go.transform.FindChild("tower").transform; to = tower.GetComponent<TowerOffset>(); }
        if (go.transform.FindChild("DarkGround")) { DarkGround = go.transform.FindChild("DarkGround").transform; DG_CarOffsetParallaxScroll = DarkGround.GetComponent<CarOffsetParallaxScroll>(); }
        if (go.transform.FindChild("LightGround")) { LightGround = go.transform.FindChild("LightGround").transform; LG_CarOffsetParallaxScroll = LightGround.GetComponent<CarOffsetParallaxScroll>(); }
        if (go.transform.FindChild("city")) { city = go.transform.FindChild("city").transform; city_CarOffsetParallaxScroll = city.GetComponent<CarOffsetParallaxScroll>(); }
        if (go.transform.FindChild("clouds")) { clouds = go.transform.FindChild("clouds").transform; clouds_CarOffsetParrallaxScroll = clouds.GetComponent<CarOffsetParallaxScroll>(); }
        if (go.transform.FindChild("fog")) { fog = go.transform.FindChild("fog").transform; fog_CarOffsetParrallaxScroll = fog.GetComponent<CarOffsetParallaxScroll>(); }
		
		// The follow list and base Y values are captured once for each sky, so later calls keep the
		// first recorded heights; the editor's Test makes a new sky each time.
		if(yFollowObjs == null || FollowObjs_Y == null || yFollowObjs.Count == 0 || (yFollow)yFollowObjs[0] == null) {
			yFollowObjs = new ArrayList();
			FollowObjs_Y = new ArrayList();
			foreach(yFollow f in go.GetComponentsInChildren<yFollow>()){
				yFollowObjs.Add(f);
				FollowObjs_Y.Add(f.transform.position.y);
			}
		}
		
        // When both loops exist, the editor loop's extents are used.
        if (GameObject.FindGameObjectWithTag("EditorLoop") != null) {
			maxX = GameObject.FindGameObjectWithTag("EditorLoop").GetComponent<EditorLoop>().getMaxX()+31;
			minY = GameObject.FindGameObjectWithTag("EditorLoop").GetComponent<EditorLoop>().getMinY()-31;
			maxY = GameObject.FindGameObjectWithTag("EditorLoop").GetComponent<EditorLoop>().getMaxY()+31;
	    } else { 
			maxX = GameObject.FindGameObjectWithTag("GameLoop").GetComponent<GameLoop>().getMaxX()+31;
			minY = GameObject.FindGameObjectWithTag("GameLoop").GetComponent<GameLoop>().getMinY()-31;
			maxY = GameObject.FindGameObjectWithTag("GameLoop").GetComponent<GameLoop>().getMaxY()+31;
	    }
        hud_camera = GameObject.Find("CameraHUD_Testing").gameObject;
        if (Globals.instance.car != null) {
            // When a car already exists, the camera starts at the fixed point (18, 11.4, -34).
            transform.position = new Vector3(18.0f, 11.4f, -34f);
        }
    }

    /// <summary>
    /// The layers are placed from the position the camera had before it jumps to (18, 11.4, -34).
    /// They catch up on the next cameraParallax call.
    /// </summary>
    public void resetCameraPosition() {
        cameraParallax();
        resetCamera();
        transform.position = new Vector3(18.0f, 11.4f, -34f);
    }

    public void setZoomIntroTime(int t){
        introTime = t;
    }

    public void Shake() {
        if (!shaking){
            originPosition = transform.position;
            originRotation = transform.rotation;
            shake_intensity = .03f;
            shake_decay = 0.002f;
        }
    }

    /// <summary>
    /// This works like Shake() but takes the caller's values. For example, (0.1, 0.01) lasts about
    /// 10 updateCamera calls.
    /// </summary>
    public void Shake(float intensity, float decay){
        if (!shaking) {
            originPosition = transform.position;
            originRotation = transform.rotation;
            shake_intensity = intensity;
            shake_decay = decay;
        }
    }

    /// <summary>
    /// This is one step of the intro zoom, called repeatedly until it returns true. While z is
    /// below minDistance, it eases x and y as updateCamera does, moves z toward minDistance at 7
    /// units per second, stamps the time and returns false. Once z reaches minDistance, it returns
    /// true only after restTime seconds have passed without a moving step.
    /// </summary>
    public bool zoomIn(float minDistance) {
        if (transform.position.z >= minDistance) {
			if(Time.time - currentZoomTime> restTime)
				return true;
			return false;
        }
		    currentHeight = Globals.instance.car.transform.position.y;
            wantedHeight = currentHeight + y_distance;
            // Multiplying by 10 and casting to int truncates toward zero at one decimal. For
            // example, 13.27 becomes 13.2 and -13.27 becomes -13.2.
            int tmpRounded = (int)((wantedHeight) * 10.0f);
            wantedHeight = tmpRounded * 0.1f;

            // The lerp starts from the car's own height, not from the camera's previous height.
            // With car y 3.27, y_distance 10, y_damping 2 and a 0.02 s frame, the target is 13.2
            // and the result is 3.27 + 0.04 * 9.93 ≈ 3.67.
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, y_damping * Time.deltaTime);
            //target the car speed.
            vel = Globals.instance.car.rigidbody.velocity.x;
            //offset by the cars position, to accomodate for the easing.
            camMove = Globals.instance.car.transform.position.x + (vel * xmultiplier);

            //tween out to the proper location
            currentSide = Mathf.Lerp(transform.position.x, camMove, x_damping * Time.deltaTime);
            //move model to full size.
            wantedDepth = Mathf.MoveTowards(transform.position.z, minDistance, Time.deltaTime * 7f);
            // Clears any shake rotation while zooming.
            resetCamera();

            if (currentSide < minX) {
                currentSide = minX;
            }

            if (currentSide > maxX) {
                currentSide = maxX;
            }

            // The height the camera takes is clamped, so the Y bounds limit the camera.
            if (currentHeight < minY) {
                currentHeight = minY;
            }

            if (currentHeight > maxY) {
                currentHeight = maxY;
            }

            transform.position = new Vector3(currentSide, currentHeight, wantedDepth);
            
            cameraParallax();
			// Stamped only on moving steps, so the rest period counts from the last step that
			// moved the camera.
			currentZoomTime = Time.time;
       
		return false;
    }

    /// <summary>
    /// This is the per-frame follow step. x lerps from the camera's current x toward car x plus
    /// velocity times xmultiplier: a car at x 50 moving at 20 with xmultiplier 0.75 gives a target
    /// of 65, and with x_damping 3 at 0.02 s the camera closes 6% of the gap. Height works as in
    /// zoomIn, and depth pulls back with speed.
    /// </summary>
    public void updateCamera() {
        //target car height
        currentHeight = Globals.instance.car.transform.position.y;
        wantedHeight = currentHeight + y_distance;
        int tmpRounded = (int)((wantedHeight) * 10.0f);
        wantedHeight = tmpRounded * 0.1f;

        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, y_damping * Time.deltaTime);
        //target the car speed.
        vel = Globals.instance.car.rigidbody.velocity.x;
        //offset by the cars position, to accomodate for the easing.
        camMove = Globals.instance.car.transform.position.x + (vel * xmultiplier);

        //tween out to the proper location
        currentSide = Mathf.Lerp(transform.position.x, camMove, x_damping * Time.deltaTime);
        //tween to full size.
        float multiplier = 1;
        // After more than 0.75 s with no grounded wheels, the speed pull-back is six times larger.
        // With z_distance -30 and vel 20, the target is -36 normally and -66 during a long jump.
        if (Globals.instance.carScript.getGroundedWheels() == false && Globals.instance.carScript.airTime > 0.75f) multiplier = 6;
        wantedDepth = Mathf.Lerp(transform.position.z, z_distance + (-Mathf.Abs(vel) * 0.3f) * multiplier, Time.smoothDeltaTime * z_damping);

        // Depth is truncated toward zero in steps of 0.001.
        int tmpDepth = (int)((wantedDepth) * 1000.0f);
        wantedDepth = tmpDepth * 0.001f;

        //Shake Equation if Shaking
        if (shake_intensity > 0) {
            // Shake offsets the follow position, which is written below.
            Vector3 shake = UnityEngine.Random.insideUnitSphere * shake_intensity;
            // The offsets are added before the bounds clamp below, so the clamp can hold a shake
            // back at the level's edge.
            currentSide += shake.x; currentHeight += shake.y; wantedDepth += shake.z;
            // Random amounts are added to the raw quaternion components of originRotation. At
            // intensity 0.03 each component moves by up to ±0.0045.
            transform.rotation = new Quaternion(
            originRotation.x + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .15f,
            originRotation.y + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .15f,
            originRotation.z + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .15f,
            originRotation.w + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .15f);
            shake_intensity -= shake_decay;
        } else {
            // With no shake running, the rotation of both the camera and the HUD camera is zeroed
            // every frame.
            resetCamera();
        }
        //-------------------
        if (Globals.instance.carScript.snap == false) {
            //locks the camera from falling off the level.
            if (currentSide < minX) {
                currentSide = minX;
            }

            if (currentSide > maxX) {
                currentSide = maxX;
            }

            if (currentHeight < minY) {
                currentHeight = minY;
            }

            if (currentHeight > maxY) {
                currentHeight = maxY;
            }
        } else {
            wantedDepth -= 0.125f; //Retract Camera during snap
            // While snap is set, the bounds are not applied. Depth moves back 0.125 per call on
            // top of the lerped value and stops at -58.
            if (wantedDepth < -58) wantedDepth = -58;
        }
        transform.position = new Vector3(currentSide, currentHeight, wantedDepth);

        cameraParallax();
    }

    /// <summary>
    /// Clears the rotation and the shaking flag but not shake_intensity, so a running shake carries
    /// on at the next updateCamera call.
    /// </summary>
    public void resetCamera() {
        transform.rotation = Quaternion.Euler(Vector3.zero);
        hud_camera.transform.rotation = Quaternion.Euler(Vector3.zero);
        shaking = false;
    }

    /// <summary>
    /// Each layer is placed from the camera's current position. With skip false, a layer follows x
    /// and y plus its moveX and moveY, less a share of camera y (0.2 for the grounds, 0.3 for city
    /// and fog, 0.1 for clouds), so it lags in height. With skip true, it keeps its x and follows
    /// only y plus moveY. For example, at camera y 100 with moveY 5, the city sits at 75.
    /// </summary>
    private void cameraParallax() {
        if (sky != null) sky.position = new Vector3(transform.position.x, transform.position.y, sky.position.z);
        if (tower != null) { if (to.skip == false) tower.position = new Vector3(transform.position.x + to.moveX, transform.position.y + to.moveY, tower.position.z); else tower.position = new Vector3(tower.position.x, transform.position.y + to.moveY, tower.position.z); }
        if (DarkGround != null) { if (DG_CarOffsetParallaxScroll.skip == false) DarkGround.position = new Vector3(transform.position.x + DG_CarOffsetParallaxScroll.moveX, transform.position.y + DG_CarOffsetParallaxScroll.moveY - .2f * transform.position.y, DarkGround.position.z); else DarkGround.position = new Vector3(DarkGround.position.x, transform.position.y + DG_CarOffsetParallaxScroll.moveY, DarkGround.position.z); }
        if (LightGround != null) { if (LG_CarOffsetParallaxScroll.skip == false) LightGround.position = new Vector3(transform.position.x + LG_CarOffsetParallaxScroll.moveX, transform.position.y + LG_CarOffsetParallaxScroll.moveY - .2f * transform.position.y, LightGround.position.z); else LightGround.position = new Vector3(LightGround.position.x, transform.position.y + LG_CarOffsetParallaxScroll.moveY, LightGround.position.z); }
        if (city != null) { if (city_CarOffsetParallaxScroll.skip == false) city.position = new Vector3(transform.position.x + city_CarOffsetParallaxScroll.moveX, transform.position.y + city_CarOffsetParallaxScroll.moveY - .3f * transform.position.y, city.position.z); else city.position = new Vector3(city.position.x, transform.position.y + city_CarOffsetParallaxScroll.moveY, city.position.z); }
        if (fog != null) { if (fog_CarOffsetParrallaxScroll.skip == false) fog.position = new Vector3(transform.position.x + fog_CarOffsetParrallaxScroll.moveX, transform.position.y + fog_CarOffsetParrallaxScroll.moveY - .3f * transform.position.y, fog.position.z); else fog.position = new Vector3(fog.position.x, transform.position.y + fog_CarOffsetParrallaxScroll.moveY, fog.position.z); }
        if (clouds != null) { if (clouds_CarOffsetParrallaxScroll.skip == false) clouds.position = new Vector3(transform.position.x + clouds_CarOffsetParrallaxScroll.moveX, transform.position.y + clouds_CarOffsetParrallaxScroll.moveY - .1f * transform.position.y, clouds.position.z); else clouds.position = new Vector3(clouds.position.x, transform.position.y + clouds_CarOffsetParrallaxScroll.moveY, clouds.position.z); }
		
		// Each yFollow object sits at its recorded base Y plus camera y times its strength. Base
		// 2, camera y 10 and strength 0.5 give 7; strength 0 keeps the object at its base.
		for(int i = 0; i < yFollowObjs.Count; i++){
			Transform t = ((yFollow)yFollowObjs[i]).transform;
			t.position = new Vector3(t.position.x, ((float)FollowObjs_Y[i]) + (transform.position.y * ((yFollow)yFollowObjs[i]).strength), t.position.z);
		}
    }
}
