/*
 * Makes a ground tile fall after a delay and spreads the collapse to neighbouring tiles under the
 * same parent. releaseBodyAfter starts a coroutine that waits, turns the rigidbody dynamic, shakes
 * the tile and triggers the siblings on each side that are not yet falling, each with a
 * half-second delay. Update plays out the shake and removes the tile once it drops yToDestroy
 * below its start, and reset puts it back.
 */
using UnityEngine;
using System.Collections;

public class CollapsableGround : MonoBehaviour {
	
	public float seconds = 0.25f;
	public float yToDestroy = 25.0f;
	GameObject editor;
	bool interpolated;
	public bool falling = false;
	
	//Shake
	bool shaking;
	public float shake_decay;
	public float shake_intensity;
	private Quaternion originRotation;
	
	private Quaternion originRot;
	private Vector3 originPos;
	
	public void Start()
	{
		originPos = gameObject.transform.position;
		originRot = gameObject.transform.rotation;
		
		interpolated = false;
		if(GameObject.FindGameObjectWithTag("EditorLoop") != null)
		{
			editor = GameObject.FindGameObjectWithTag("EditorLoop").gameObject;
		}
	}
	
	public void reset()
	{
	
		rigidbody.isKinematic = true;
		// Cancels any pending release, so a tile that has been reset does not start falling when
		// its delay runs out.
		StopAllCoroutines();
		
		interpolated =false;
		falling = false;
		
		
		transform.rotation = originRot;
		transform.position = originPos;
		
		gameObject.SetActive(true);
	}
	
	
	public void Update()
	{
		// Shake starts the intensity at 0.05 and removes 0.02 each frame, which gives three
		// shaking frames (0.05, 0.03, 0.01) before the value turns negative.
		if (shake_intensity > 0)
		{
			transform.rotation = new Quaternion(originRotation.x + Random.Range(-shake_intensity,shake_intensity) * 0.2f,
									 originRotation.y + Random.Range(-shake_intensity,shake_intensity) * 0.2f,
                                     originRotation.z + Random.Range(-shake_intensity,shake_intensity) * 0.2f,
                                     originRotation.w + Random.Range(-shake_intensity,shake_intensity) * 0.2f);
										shake_intensity -= shake_decay;	
		}
		else
		{
			shaking = false;
		}
		
		// When an EditorLoop is present, tiles are destroyed, and only while testing. Otherwise
		// they are only deactivated, so reset can restore them.
		if(editor != null)
		{
			if(!editor.GetComponent<EditorLoop>().Testing())
			{
			}
			else if(transform.position.y < originPos.y - yToDestroy)
			{
				DestroyImmediate(gameObject);
				return;
			}
			
		}
		
		else if(transform.position.y < originPos.y - yToDestroy)
		{
			gameObject.SetActive(false);
			return;
		}
		
	}
	
	System.Collections.IEnumerator release()
	{
		yield return new WaitForSeconds(seconds);
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		rigidbody.isKinematic = false;
		falling = true;
		
		Shake();
		//get index
		int index = 0;
		for(int i =0; i < transform.parent.transform.childCount; ++i)
		{
			if (transform.parent.transform.GetChild(i) == this.transform )
			{
				index = i;
				break;
			}
		}
		
		int siblingCount = transform.parent.transform.childCount;
		// The falling flag stops the wave from turning back, because a neighbour that already fell
		// is skipped. Each neighbouring sibling must carry a CollapsableGround, since its
		// component is read without a null check.
		if(index-1>=0 && transform.parent.transform.GetChild(index-1).GetComponent<CollapsableGround>().falling == false)
		{
			transform.parent.transform.GetChild(index-1).GetComponent<CollapsableGround>().seconds = 0.5f;
			transform.parent.transform.GetChild(index-1).GetComponent<CollapsableGround>().releaseBodyAfter();
		}
		
		if(index+1< siblingCount && transform.parent.transform.GetChild(index+1).GetComponent<CollapsableGround>().falling == false)
		{
			transform.parent.transform.GetChild(index+1).GetComponent<CollapsableGround>().seconds = 0.5f;
			transform.parent.transform.GetChild(index+1).GetComponent<CollapsableGround>().releaseBodyAfter();
		}
	}
	
	public void Shake()
	{
		if (!shaking)
	    {
	        originRotation = transform.rotation;
			shake_intensity = 0.05f;
	        shake_decay = 0.02f;
	    }
	}
	
	public void releaseBodyAfter()
	{
		StartCoroutine("release");
	}
}
