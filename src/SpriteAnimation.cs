/*
 * Animates a sprite sheet by moving the material's texture offset over a grid of rows by columns
 * cells. Its playback modes share the same counters: frameCounter, rowCounter, previousColumn,
 * startTime and lastFrameTime. Update runs only the Auto mode, which after mainWaitTime either
 * loops or plays loopTimes passes with rests. _Update, called by subclasses, picks timeLoop,
 * customLoop, loop or play-once, in that order. Rows count down from rowCounter = rows-1, and the
 * cell size comes from TurnOn or reset, so an animation that starts off has zero cell size until
 * one of them runs.
 */
using UnityEngine;


public class SpriteAnimation : MonoBehaviour {
	public bool Auto;
	float timeWaited;
	public bool restTime_auto;
	float timeRested;
	/// <summary>
	/// Mode switches read by _Update, with timeLoop checked before customLoop.
	/// </summary>
	public bool customLoop,timeLoop;
	public bool on = true;
	public bool loop = true;

	public int rows;
	public int columns;
	public int totalFrames;
	public float framesPerSecond;
	/// <summary>
	/// Seconds per frame for the modes driven by lastFrameTime, independent of framesPerSecond.
	/// </summary>
	public float frameTime = 0.1F;

	int rowCounter, frameCounter;
	
	private float scrollSpeed;
	
	float offsetX;
	float offsetY;
	
	float previousColumn;
	
	float startTime;
	protected Material _material;
	
	/// <summary>
	/// setCustomAttributes stores customLoopB as a + b, so it holds an end frame rather than a
	/// length.
	/// </summary>
	public int customLoopA,customLoopB;
	private float lastFrameTime;
	/// <summary>
	/// Counts completed passes; restAnimation compares it with loopTimes, and
	/// customLoopAnimationAndReturn compares it with maxReturnCounter.
	/// </summary>
	private int customReturnCounter;
	public int maxReturnCounter = 2;

	public float mainWaitTime = 0.5f;
	public float restTime = 1f;
	public int loopTimes = 1;

	/// <summary>
	/// When endOn is set, playOnce leaves the texture at endPos after the last frame.
	/// </summary>
	public bool endOn;
	public Vector2 endPos;

	/// <summary>
	/// _material is refetched so later offset writes go to the new material instance.
	/// </summary>
	public void changeMaterial(Material m) {
		renderer.material = m;
		_material = renderer.material;

	}

	public void changeTeture(Texture t) {
		renderer.material.mainTexture = t;
		_material = renderer.material;
		
	}
	/// <summary>
	/// Like the overload above, but also jumps straight to the given offset.
	/// </summary>
	public void changeTeture(Texture t,float ofx,float ofy ){
		renderer.material.mainTexture = t;
		_material = renderer.material;

		_material.mainTextureOffset = new Vector2(ofx,ofy);
	}

	/// <summary>
	/// Turns off first; reset recomputes the cell size for the new grid, on or off. Needs
	/// _material, so call it only after Awake.
	/// </summary>
	public void setAttributes(bool On,bool looped,int r, int c, int tf , int fps) {
		TurnOff();
		on = On;
		loop = looped;
		rows = r;
		columns = c;
		totalFrames = tf;
		framesPerSecond = fps;
		reset();
	}

	public void setCustomAttributes(bool custom, int a, int b) {
		customLoop = custom;
		customLoopA = a;
		// For example, a = 2 and b = 6 give customLoopA 2 and customLoopB 8.
		customLoopB = b + a;
	}
	
	public int getCurrentFrame() {
		return frameCounter;
	}

	/// <summary>
	/// Restarts timing at the top-left cell and recomputes the cell size after TurnOn or TurnOff;
	/// the tiling is set to one cell, for example (0.25, 0.5) for 4 columns and 2 rows.
	/// </summary>
	private void reset(){
		startTime = Time.time;
		previousColumn = 0;
		frameCounter = 0;
		rowCounter = rows-1;
		if(on)
			TurnOn();
		else
			TurnOff();
		offsetX = 1f/columns;
		offsetY = 1f/rows;

		_material.SetTextureScale("_MainTex",new Vector2(offsetX,offsetY));
	}

	/// <summary>
	/// Unlike reset, this leaves the material's texture scale as it is.
	/// </summary>
	void Awake() {
		startTime = Time.time;
		previousColumn = 0;
		frameCounter = 0;
		rowCounter = rows-1;
		_material = renderer.material;
		if(on)
			TurnOn();
		else
			TurnOff();
	}

	/// <summary>
	/// Stamps the wait start; Update begins animating only after mainWaitTime seconds.
	/// </summary>
	public void startAuto() {
		timeWaited = Time.time;
		Auto = true;
	}

	public void Update() {
			if(Auto ) 
				if( mainWaitTime < Time.time - timeWaited){
					// After loopTimes rested passes, Auto switches off and the texture is set to
					// offset (0, 0.5).
					if(restTime_auto) {
						if(customReturnCounter<loopTimes)
							restAnimation();
						else { 
							Auto = false;
							_material.mainTextureOffset = new Vector2(0f, 0.5f);
						}
					}
					else {
						loopAnimation();
					}
				}
	}

	private void restAnimation() {
		// Runs only once restTime has passed since the last pass ended; timeRested starts at 0, so
		// the first pass waits until Time.time exceeds restTime.
		if (restTime < Time.time - timeRested) {
			float elapsedTime = ((Time.time - startTime) * framesPerSecond);
			int td = (int)(elapsedTime); // total frames till now 
			float xPos = td % columns; // first column position
			
			// A move from the last column back to column 0 steps down one row, wrapping to the top
			// row.
			if(previousColumn >= columns-1){
				if( xPos == 0) {
					rowCounter--; 
					if(rowCounter<0) {
						rowCounter = rows-1;
					}
				} 
			} 
			
			if (previousColumn != xPos) {
				frameCounter++;
				
				// A full pass resets to the top-left cell, counts one pass and starts the rest
				// timer; the next pass counts its frames from the rest's end.
				if (frameCounter >= totalFrames) {
					frameCounter = 0;
					startTime = Time.time + restTime;
					rowCounter = rows-1;
					previousColumn = 0;
					customReturnCounter++;
					timeRested = Time.time;
					return;
				} 
			}
			// The offset is written on every call except the one that completes a pass.
			_material.mainTextureOffset = new Vector2( xPos * offsetX, rowCounter * offsetY);
			previousColumn = xPos;
		}
	}

	/// <summary>
	/// Does nothing while on is false, so TurnOff freezes the current cell.
	/// </summary>
	public void _Update() {
		if(on) {
			if(timeLoop) 
				timeLoopAnimation();
			else if(customLoop)
				customLoopAnimationAndReturn();
			else if(loop)
				loopAnimation();			
			else
				playOnce();
		} else {
		}
	}

	private void playOnce() {
		float elapsedTime = ((Time.time - startTime) * framesPerSecond);
		int td = (int)(elapsedTime); // total frames till now 
		float xPos = td % columns; // first column position

			if(previousColumn >= columns-1){
				if( xPos == 0) {
					rowCounter--; 
					if(rowCounter<0) {
						rowCounter = rows-1;
					}
				} 
			} 

		
		if (previousColumn != xPos) {
			frameCounter++;
			
			// After totalFrames column changes, the counters rewind, playback turns off, and with
			// endOn the texture jumps to endPos.
			if (frameCounter >= totalFrames) {
				frameCounter = 0;
				startTime = Time.time;
				rowCounter = rows-1;
				previousColumn = 0;
				TurnOff();
				if(endOn) {
					_material.mainTextureOffset = endPos;
				}
				return;
			} 
		}
		_material.mainTextureOffset = new Vector2( xPos * offsetX, rowCounter * offsetY);
		previousColumn = xPos;
	}
	
	private void loopAnimation() {
		float elapsedTime = ((Time.time - startTime) * framesPerSecond);
		int td = (int)(elapsedTime); // total frames till now 
		float xPos = td % columns; // first column position


		if(previousColumn >= columns-1){
			if( xPos == 0) {
				rowCounter--; 
				if(rowCounter<0) {
					rowCounter = rows-1;
				}
			} 
		} 

		if (previousColumn != xPos) {
			frameCounter++;

			// On a wrap, the call returns without writing, and timing restarts from the current
			// time.
			if (frameCounter >= totalFrames) {
				frameCounter = 0;
				startTime = Time.time;
				rowCounter = rows-1;
				previousColumn = 0;
				return;
			} 
		}
		_material.mainTextureOffset = new Vector2( xPos * offsetX, rowCounter * offsetY);
		previousColumn = xPos;
	}
	
	private void customLoopAnimation() {
		if(frameCounter == 0 && lastFrameTime == 0) lastFrameTime = Time.time;
		if(Time.time - lastFrameTime >= frameTime) {
			frameCounter ++;
			lastFrameTime = Time.time;
			if( frameCounter % columns == 0)
				rowCounter--;
			if(frameCounter >= customLoopB-1) {
				frameCounter = customLoopA;
				lastFrameTime = 0;
				rowCounter = rows-1;
			}
		}
		float xPos = frameCounter % columns; // first column position
		_material.mainTextureOffset = new Vector2( xPos * offsetX, rowCounter * offsetY);

	}

	/// <summary>
	/// Advances one frame every frameTime and steps down a row whenever frameCounter is a multiple
	/// of columns. A pass ends at customLoopB or when the rows run out, and restarts on row
	/// customLoopA % (rows - 1), which needs rows &gt; 1. For example, customLoopA 2 with 4 rows
	/// restarts on row 2.
	/// </summary>
	private void customLoopAnimationAndReturn() {
		
		if(customReturnCounter < maxReturnCounter) {
			// frameCounter 0 with lastFrameTime 0 marks a fresh start, and stamping the time here
			// gives the first frame a full frameTime.
			if(frameCounter == 0 && lastFrameTime == 0) lastFrameTime = Time.time;
			if(Time.time - lastFrameTime >= frameTime) {
				frameCounter ++;
				lastFrameTime = Time.time;
				if( frameCounter % columns == 0)
					rowCounter--;
				if(frameCounter >= customLoopB || rowCounter < 0) {
					frameCounter = 0;
					lastFrameTime = 0;
					rowCounter =  customLoopA %  (rows - 1);
					customReturnCounter++;
				}
			}
		} else {
			frameCounter = 0;
			lastFrameTime = 0;
			rowCounter = rows-1;
			customReturnCounter = 0;
		}


		float xPos = frameCounter % columns; // first column position
		_material.mainTextureOffset = new Vector2( xPos * offsetX, rowCounter * offsetY);

	}

	/// <summary>
	/// Restores the fresh-start state that the frameTime-driven modes check for.
	/// </summary>
	public void resetCustomLoop() {
		frameCounter = 0;
		lastFrameTime = 0;
		rowCounter = rows-1;
		customReturnCounter = 0;
	}
	
	/// <summary>
	/// Wraps when frameCounter reaches totalFrames-1, so frames 0 through totalFrames-2 are shown;
	/// for example, totalFrames 8 shows 7 cells.
	/// </summary>
	private void timeLoopAnimation() {
		if(frameCounter == 0 && lastFrameTime == 0) lastFrameTime = Time.time;
		if(Time.time - lastFrameTime >= frameTime) {
			frameCounter ++;
			lastFrameTime = Time.time;
			if( frameCounter % columns == 0)
				rowCounter--;
			if(frameCounter >= totalFrames-1) {
				frameCounter = 0;
				lastFrameTime = 0;
				rowCounter = rows-1;
			}
		}
		float xPos = frameCounter % columns; // first column position
		_material.mainTextureOffset = new Vector2( xPos * offsetX, rowCounter * offsetY);

	}

	/// <summary>
	/// Shifts the shown column by customLoopA; on a wrap the row becomes rows-1 - customLoopA %
	/// (columns - 1), which needs columns &gt; 1. For example, rows 4, columns 4 and customLoopA 2
	/// give row 1.
	/// </summary>
	public void timeAnimation() {
		if(frameCounter == 0 && lastFrameTime == 0) lastFrameTime = Time.time;
		if(Time.time - lastFrameTime >= frameTime) {
			frameCounter ++;
			lastFrameTime = Time.time;
			if( frameCounter % columns == 0)
				rowCounter--;
			if(frameCounter + customLoopA >= customLoopB || rowCounter < 0) {
				frameCounter = 0;
				lastFrameTime = 0;
				rowCounter = rows-1 - (frameCounter+ customLoopA) % (columns - 1);
			}
		}
		float  xPos = (frameCounter+ customLoopA) % columns; // first column position
		print( "" + xPos + " / " + rowCounter );
		_material.mainTextureOffset = new Vector2( xPos * offsetX, rowCounter * offsetY);


	}

//---- Methods-----
	public void TurnOn() {
		// Recomputes the cell size on every call, so a changed grid takes effect here.
		on = true;
		
		offsetX = 1f/columns;
		offsetY = 1f/rows;
	}
	
	public void TurnOff() {
		on = false;
	}
	
	public void LoopOn() {
		loop = true;
	}
	
	public void LoopOff() {
		loop = false;
	}
}
