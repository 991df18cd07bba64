/*
 * Steps a renderer's material texture offset through a grid of rows by columns cells, timed from
 * startTime at framesPerSecond. It either loops or plays once and then turns itself off. Cells
 * start in the top row, with rowCounter at rows-1, and move down one row after the last column.
 * offsetX and offsetY, the cell size, are set only in TurnOn, so playback needs TurnOn to have
 * run.
 */
using UnityEngine;


public class OffsetAnimation : MonoBehaviour {
	public int rows;
	public int columns;
	public int totalFrames;
	public float framesPerSecond;
	int rowCounter, frameCounter;

	public bool on = true;
	public bool loop = true;

	private float scrollSpeed;

	float offsetX;
	float offsetY;
	protected Material _material;

	bool shiftOnColMax;
	float previousColumn;
	
	float startTime;

	public void changeMaterial(Material m) {
		renderer.material = m;
		_material = renderer.material;
		
	}

	void Awake() {
		startTime = Time.time;
		previousColumn = 0;
		frameCounter = 1;
		rowCounter = rows-1;
		_material = renderer.material;
		if(on)
			TurnOn();
		else
			TurnOff();
	}

	void Update() {
		if(on) {
			if(loop)
				loopAnimation();
			else
				playOnce();
		} else {
		}
	}



	private void playOnce() {
		float elapsedTime = ( Time.time - startTime ) * framesPerSecond;
		// For example, 4 columns at 10 fps after 0.75 s give td 7 and xPos 3, the last column.
		int td = (int)(elapsedTime); // total frames till now
		float xPos = td % columns; // first column position

		// The offset is written only when the column is unchanged since the last Update; a change
		// only counts the frame, so the new cell appears one Update later.
		if(previousColumn == xPos) {
			_material.mainTextureOffset = new Vector2( xPos * offsetX, rowCounter * offsetY);
			// Seeing the last column arms shiftOnColMax, and the next return to column 0 moves
			// down one row, wrapping from the bottom row back to the top.
			if(shiftOnColMax) {
				if(xPos == 0) {
					rowCounter--; 
					if(rowCounter<0) {
						rowCounter = rows-1;
					}
					shiftOnColMax = false;
				}
			}
			else if( xPos == columns-1 ) {
				shiftOnColMax = true;
			}
		} else {
			previousColumn = xPos;
			frameCounter++;
			// After totalFrames column changes the grid rewinds to the top row and the animation
			// turns off; frameCounter -1 makes the next run's first change count as frame 0.
			if(frameCounter >= totalFrames) {
				rowCounter = rows-1;
				frameCounter = -1;
				shiftOnColMax = false;
				startTime = Time.time;
				TurnOff();
			}
		}
	}

	private void loopAnimation() {
		float elapsedTime = ( Time.time - startTime ) * framesPerSecond;
		int td = (int)(elapsedTime); // total frames till now
		float xPos = td % columns; // first column position

		if(previousColumn == xPos) {
			_material.mainTextureOffset = new Vector2( xPos * offsetX, rowCounter * offsetY);
			if(shiftOnColMax) {
				if(xPos == 0) {
					rowCounter--; 
					if(rowCounter<0) {
						rowCounter = rows-1;
					}
					shiftOnColMax = false;
				}
			}
			else if( xPos == columns-1 ) {
				shiftOnColMax = true;
			}
		} else {
			previousColumn = xPos;
			frameCounter++;
			if(frameCounter >= totalFrames) {
				rowCounter = rows-1;
				shiftOnColMax = false;
				startTime = Time.time;
				frameCounter = -1; //so im printing one frame extra
				// With previousColumn at -1, the next Update always registers a column change,
				// even when xPos is 0.
				previousColumn = -1;
			}
		}
	}
	public void TurnOn() {
		on = true;
		
		// For example, 4 columns and 2 rows give a cell of 0.25 by 0.5.
		offsetX = 1f/columns;
		offsetY = 1f/rows;
	}
	
	/// <summary>
	/// Only clears on, so the last written cell stays visible.
	/// </summary>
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
