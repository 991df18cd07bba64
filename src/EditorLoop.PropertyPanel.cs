/*
 * Draws the level editor's property window for the current selection and writes what the user
 * types straight into the selected objects' components. drawPropertiesMenu runs as a window
 * function inside one scroll view, and the palette checks (enemies, ground, air ground,
 * decoration, collectables, nature) decide which blocks it draws. Each enemy or nature block
 * counts how many selected objects carry its component, then draws a shared-edit form when all of
 * several do or a direct-edit form when exactly one is selected. With one object, every field
 * reads the component, shows it, filters it and parses it back on each pass, so the component
 * holds the state. With several, the text buffers str2 to str8 hold the edits between passes, are
 * reset to "---" whenever a single enemy or nature object is shown, and are copied to every object
 * when Apply is pressed.
 */
using UnityEngine;
using System;

public partial class EditorLoop : gameManager {
	
	//====================toolbox window methods

	private void drawPropertiesMenu (int windowID){
		
		// The viewport is 180 by 380 starting just below the title bar, while the content is 580
		// tall, so about 200 units scroll vertically. propScroll keeps the offset between passes
		// because BeginScrollView returns the updated one. The matching EndScrollView below runs
		// on every path, including the empty-selection one.
		propScroll = GUI.BeginScrollView(new Rect(0, 15, 180, 380), propScroll, new Rect(1, 10, 155, 580));
		
		//if there is a selected object
		if(curSelObjs.Count>0){
			
			//if enemies is active
			if(isEnemiesActive()){

				//if single object selected
				if(curSelObjs.Count==1){
					//add the properties for each enemy
					GUI.Label (new Rect(10, 20, 100, 25), "Health");
					// Immediate-mode pattern used by every single-object field: read the live
					// value, turn it into text, let the field edit it, strip unwanted characters,
					// and parse it back into the same field. Because this repeats on every GUI
					// pass, the component, not a buffer, holds the value.
					str = curSelObjs[0].gameObject.GetComponent<Enemy>().health+"";
					// The field accepts at most 4 characters, so health typed here tops out at
					// 9999.
					str = GUI.TextField(new Rect(10, 40, 120, 20),str, 4);
					// Every non-digit is removed, minus signs included, so "1a2" becomes "12" and
					// negative health cannot be typed here.
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					// TryParse writes its out field even on failure, setting it to 0. Clearing the
					// box therefore sets health to 0, and the next pass shows "0".
					int.TryParse(str,out curSelObjs[0].gameObject.GetComponent<Enemy>().health);
					
					GUI.Label (new Rect(10, 60, 100, 25), "Search Radius");
					str = curSelObjs[0].gameObject.GetComponent<Enemy>().searchRadius+"";
					str = GUI.TextField(new Rect(10, 80, 120, 20),str, 8);
					// Digits and dots survive, so "2.5" parses to 2.5. "2.5.1" also survives the
					// filter, fails to parse, and sets the radius to 0.
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<Enemy>().searchRadius);
					
					
					GUI.Label (new Rect(10, 100, 100, 25), "Damage");
					str = curSelObjs[0].gameObject.GetComponent<Enemy>().damage+"";
					str = GUI.TextField(new Rect(10, 120, 120, 20),str, 4);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					int.TryParse(str,out curSelObjs[0].gameObject.GetComponent<Enemy>().damage);

					// Showing a single enemy puts every shared buffer back to "---". A later
					// multi-selection therefore opens with placeholder fields that Apply skips
					// until they are edited.
					str2=str3=str4=str5=str6=str7=str8="---";
				}else{ //if enemies is active and multiple obj are selected
					GUI.Label (new Rect(10, 20, 100, 25), "Health");
					// With several objects there is no single value to read back. The buffer keeps
					// the typed text between passes, and this field is narrower (50) than the
					// single-object one.
					str = GUI.TextField(new Rect(10, 40, 50, 20),str2, 4);
					str2=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);

					GUI.Label (new Rect(10, 60, 100, 25), "Search Radius");
					str = GUI.TextField(new Rect(10, 80, 50, 20),str3, 6);
					str3=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					GUI.Label (new Rect(10, 100, 100, 25), "Damage");
					str = GUI.TextField(new Rect(10, 120, 50, 20),str4, 4);
					str4=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);

				} // end multiple obj selected

				// cactus properties
				int typeCount = 0;
				// A type block counts as matching only when this count equals the selection size,
				// meaning every selected object carries that component. Mixed selections get the
				// shared enemy fields only.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<CactusEnemy>()!=null)
						typeCount++;

				// single/multiple cactus selected
				if(curSelObjs.Count == typeCount && curSelObjs.Count>1){
					// These fields start from the shared buffers, which show "---" after a
					// single-object pass.
					GUI.Label (new Rect(10, 160, 100, 25), "Bullet Speed");
					str = GUI.TextField(new Rect(10, 180, 120, 20),str5, 8);
					str5=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					GUI.Label (new Rect(10, 200, 180, 25), "Shooting Ratio per sec");
					str = GUI.TextField(new Rect(10, 220, 120, 20),str6, 8);
					str6=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					GUI.Label (new Rect(10, 240, 140, 25), "Number Of Bullets");
					str = GUI.TextField(new Rect(10, 260, 120, 20),str7, 8);
					str7=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9)",string.Empty);

					GUI.Label (new Rect(10, 280, 100, 25), "Bullet Spread");
					str = GUI.TextField(new Rect(10, 300, 120, 20),str8, 8);
					str8=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9)",string.Empty);

					// Apply copies each edited buffer to every selected object. The count check
					// above ensures each one has a CactusEnemy component to receive the
					// cactus-only fields.
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){

						foreach(GameObject obj in curSelObjs){
							// "---" marks an untouched field, and only changed buffers are
							// written. A buffer cleared to "" is not "---", so TryParse stores 0
							// for that property on every object.
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Enemy>().health);
							if(str3!="---")								
								float.TryParse(str3,out obj.GetComponent<Enemy>().searchRadius);
							if(str4!="---")
								int.TryParse(str4,out obj.GetComponent<Enemy>().damage);
							if(str5!="---")
								float.TryParse(str5,out obj.GetComponent<CactusEnemy>().bulletSpeed);
							if(str6!="---")
								float.TryParse(str6,out obj.GetComponent<CactusEnemy>().shootingRatio);
							if(str7!="---")
								int.TryParse(str7,out obj.GetComponent<CactusEnemy>().numberOfBullets);
							if(str8!="---")
								int.TryParse(str8,out obj.GetComponent<CactusEnemy>().bulletSpread);
						}

					}

				}else if(curSelObjs.Count==1 && typeCount==1) // single cactus selected
				{
					// Same read, edit, filter and parse cycle as the shared enemy fields, applied
					// to this cactus's own firing settings. The fields sit from y 160 down, below
					// the shared health, radius and damage fields.
					GUI.Label (new Rect(10, 160, 100, 25), "Bullet Speed");
					str = curSelObjs[0].gameObject.GetComponent<CactusEnemy>().bulletSpeed+"";
					str = GUI.TextField(new Rect(10, 180, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<CactusEnemy>().bulletSpeed);
					
					GUI.Label (new Rect(10, 200, 180, 25), "Shooting Ratio per sec");
					str = curSelObjs[0].gameObject.GetComponent<CactusEnemy>().shootingRatio+"";
					str = GUI.TextField(new Rect(10, 220, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<CactusEnemy>().shootingRatio);
					
					GUI.Label (new Rect(10, 240, 140, 25), "Number Of Bullets");
					str = curSelObjs[0].gameObject.GetComponent<CactusEnemy>().numberOfBullets+"";
					str = GUI.TextField(new Rect(10, 260, 120, 20),str, 8);
					// The count and spread are integers, so only digits are kept. A typed "3.5"
					// becomes "35".
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					int.TryParse(str, out curSelObjs[0].gameObject.GetComponent<CactusEnemy>().numberOfBullets);

					GUI.Label (new Rect(10, 280, 100, 25), "Bullet Spread");
					str = curSelObjs[0].gameObject.GetComponent<CactusEnemy>().bulletSpread+"";
					str = GUI.TextField(new Rect(10, 300, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					int.TryParse(str, out curSelObjs[0].gameObject.GetComponent<CactusEnemy>().bulletSpread);

					// GUI.Toggle returns the new checkbox state each pass, and that state is
					// handed straight to the enemy's setter, so the flag follows the checkbox with
					// no Apply step.
					curSelObjs[0].gameObject.GetComponent<Enemy>().setalwaysRadiusVisibility(GUI.Toggle(new Rect(10, 320, 120, 85), curSelObjs[0].gameObject.GetComponent<Enemy>().isVisualRadiusAlwaysVisible(), "Always Show VR"));
					// Runs on every pass so the radius disc resizes as soon as the search radius
					// field changes.
					claculateEnemyVisualRadius(curSelObjs[0]);
				} // end single cactus selected

				// blade properties
				typeCount = 0;
				// The count is reset before each type so one type's tally cannot carry into the
				// next test.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<BladeEnemy>()!=null)
						typeCount++;
				
				// single/multiple blade selected
				if(curSelObjs.Count == typeCount && curSelObjs.Count>1){
					GUI.Label (new Rect(10, 160, 100, 25), "Rest Time");
					str = GUI.TextField(new Rect(10, 180, 120, 20),str5, 8);
					str5=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);

					// Unlike the shared fields, rest time is written to every selected blade on
					// each pass while the buffer is not "---". Edits therefore reach the selection
					// before Apply is pressed.
					foreach(GameObject obj in curSelObjs){
						if(str5!="---")
							float.TryParse(str5,out obj.GetComponent<BladeEnemy>().restTime);
					}
					
					// Apply writes the three shared enemy buffers and rest time to every selected
					// blade.
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Enemy>().health);
							if(str3!="---")								
								float.TryParse(str3,out obj.GetComponent<Enemy>().searchRadius);
							if(str4!="---")
								int.TryParse(str4,out obj.GetComponent<Enemy>().damage);
							if(str5!="---")
								float.TryParse(str5,out obj.GetComponent<BladeEnemy>().restTime);
						}
						
					}
					
				}else if(curSelObjs.Count==1 && typeCount==1) // single blade selected
				{
					// A single blade shows only rest time, then the radius toggle and a Rotate
					// button placed directly under it.
					GUI.Label (new Rect(10, 160, 100, 25), "Rest Time");
					str = curSelObjs[0].gameObject.GetComponent<BladeEnemy>().restTime+"";
					str = GUI.TextField(new Rect(10, 180, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<BladeEnemy>().restTime);

					curSelObjs[0].gameObject.GetComponent<Enemy>().setalwaysRadiusVisibility(GUI.Toggle(new Rect(10, 200, 120, 20), curSelObjs[0].gameObject.GetComponent<Enemy>().isVisualRadiusAlwaysVisible(), "Always Show VR"));
					claculateEnemyVisualRadius(curSelObjs[0]);

					// Each press turns the blade a quarter turn one way or back. See
					// togglePerpendicular.
					if(GUI.Button(new Rect (10,230,100, 20), "Rotate")){
						togglePerpendicular(curSelObjs[0]);
					}
				} // end single blade selected

				// zombie bird properties
				typeCount = 0;
				// The zombie bird repeats the blade layout with bullet speed in place of rest
				// time.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<ZombieBirdEnemy>()!=null)
						typeCount++;
				
				// single/multiple zombie bird selected
				if(curSelObjs.Count == typeCount && curSelObjs.Count>1){
					GUI.Label (new Rect(10, 160, 100, 25), "Bullet Speed");
					str = GUI.TextField(new Rect(10, 180, 120, 20),str5, 8);
					str5=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					// As with blades, bullet speed is copied to every selected bird on each pass,
					// not only on Apply.
					foreach(GameObject obj in curSelObjs){
						if(str5!="---")
							float.TryParse(str5,out obj.GetComponent<ZombieBirdEnemy>().bulletSpeed);
					}
					
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Enemy>().health);
							if(str3!="---")								
								float.TryParse(str3,out obj.GetComponent<Enemy>().searchRadius);
							if(str4!="---")
								int.TryParse(str4,out obj.GetComponent<Enemy>().damage);
							if(str5!="---")
								float.TryParse(str5,out obj.GetComponent<ZombieBirdEnemy>().bulletSpeed);
						}
						
					}
					
				}else if(curSelObjs.Count==1 && typeCount==1) // single zombie bird selected
				{
					// A single bird edits its bullet speed directly; the value is kept only if it
					// parses.
					GUI.Label (new Rect(10, 160, 100, 25), "Bullet Speed");
					str = curSelObjs[0].gameObject.GetComponent<ZombieBirdEnemy>().bulletSpeed+"";
					str = GUI.TextField(new Rect(10, 180, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<ZombieBirdEnemy>().bulletSpeed);
					
					curSelObjs[0].gameObject.GetComponent<Enemy>().setalwaysRadiusVisibility(GUI.Toggle(new Rect(10, 200, 120, 85), curSelObjs[0].gameObject.GetComponent<Enemy>().isVisualRadiusAlwaysVisible(), "Always Show VR"));
					claculateEnemyVisualRadius(curSelObjs[0]);
				} // end single zombie bird selected

				// dandelion properties
				typeCount = 0;
				// The dandelion uses the same four firing fields as the cactus, in the same
				// positions and with the same buffers str5 to str8.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<DandelionEnemy>()!=null)
						typeCount++;
				
				// single/multiple dandelion selected
				if(curSelObjs.Count == typeCount && curSelObjs.Count>1){
					GUI.Label (new Rect(10, 160, 100, 25), "Bullet Speed");
					str = GUI.TextField(new Rect(10, 180, 120, 20),str5, 8);
					str5=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					GUI.Label (new Rect(10, 200, 180, 25), "Shooting Ratio per sec");
					str = GUI.TextField(new Rect(10, 220, 120, 20),str6, 8);
					str6=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					GUI.Label (new Rect(10, 240, 140, 25), "Number Of Bullets");
					str = GUI.TextField(new Rect(10, 260, 120, 20),str7, 8);
					str7=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9)",string.Empty);

					GUI.Label (new Rect(10, 280, 100, 25), "Bullet Spread");
					str = GUI.TextField(new Rect(10, 300, 120, 20),str8, 8);
					str8=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9)",string.Empty);

					// Apply writes the shared enemy buffers plus the four firing buffers to each
					// selected dandelion, skipping any still set to "---".
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Enemy>().health);
							if(str3!="---")								
								float.TryParse(str3,out obj.GetComponent<Enemy>().searchRadius);
							if(str4!="---")
								int.TryParse(str4,out obj.GetComponent<Enemy>().damage);
							if(str5!="---")
								float.TryParse(str5,out obj.GetComponent<DandelionEnemy>().bulletSpeed);
							if(str6!="---")
								float.TryParse(str6,out obj.GetComponent<DandelionEnemy>().shootingRatio);
							if(str7!="---")
								int.TryParse(str7,out obj.GetComponent<DandelionEnemy>().numberOfBullets);
							if(str8!="---")
								int.TryParse(str8,out obj.GetComponent<DandelionEnemy>().bulletSpread);
						}
						
					}
					
				}else if(curSelObjs.Count==1 && typeCount==1) // single dandelion selected
				{
					// Direct editing of a single dandelion: the two rates are filtered as
					// decimals, and the bullet count and spread as whole numbers.
					GUI.Label (new Rect(10, 160, 100, 25), "Bullet Speed");
					str = curSelObjs[0].gameObject.GetComponent<DandelionEnemy>().bulletSpeed+"";
					str = GUI.TextField(new Rect(10, 180, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<DandelionEnemy>().bulletSpeed);
					
					GUI.Label (new Rect(10, 200, 180, 25), "Shooting Ratio per sec");
					str = curSelObjs[0].gameObject.GetComponent<DandelionEnemy>().shootingRatio+"";
					str = GUI.TextField(new Rect(10, 220, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<DandelionEnemy>().shootingRatio);
					
					GUI.Label (new Rect(10, 240, 140, 25), "Number Of Bullets");
					str = curSelObjs[0].gameObject.GetComponent<DandelionEnemy>().numberOfBullets+"";
					str = GUI.TextField(new Rect(10, 260, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					int.TryParse(str, out curSelObjs[0].gameObject.GetComponent<DandelionEnemy>().numberOfBullets);

					GUI.Label (new Rect(10, 280, 100, 25), "Bullet Spread");
					str = curSelObjs[0].gameObject.GetComponent<DandelionEnemy>().bulletSpread+"";
					str = GUI.TextField(new Rect(10, 300, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					int.TryParse(str, out curSelObjs[0].gameObject.GetComponent<DandelionEnemy>().bulletSpread);
					
					
					curSelObjs[0].gameObject.GetComponent<Enemy>().setalwaysRadiusVisibility(GUI.Toggle(new Rect(10, 320, 120, 85), curSelObjs[0].gameObject.GetComponent<Enemy>().isVisualRadiusAlwaysVisible(), "Always Show VR"));
					claculateEnemyVisualRadius(curSelObjs[0]);
				} // end single dandelion selected


				
				// Obstacle Enemy
				typeCount = 0;
				// Obstacle enemies have no numeric fields of their own, only a depth choice for a
				// single obstacle.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<ObstacleEnemy>()!=null)
						typeCount++;
				
				// single/multiple obstacle selected
				if(curSelObjs.Count == typeCount && curSelObjs.Count>1){
					// Several obstacles get only a heading here; their shared edits come from the
					// health, radius and damage fields drawn above.
					GUI.Label (new Rect(10, 160, 100, 25), "Enemy Position");
					
					// Apply writes the shared enemy buffers to every selected obstacle.
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Enemy>().health);
							if(str3!="---")								
								float.TryParse(str3,out obj.GetComponent<Enemy>().searchRadius);
							if(str4!="---")
								int.TryParse(str4,out obj.GetComponent<Enemy>().damage);
							if(str5!="---" && obj.GetComponent<CactusEnemy>()!=null)
								float.TryParse(str5,out obj.GetComponent<CactusEnemy>().bulletSpeed);
						}
						
					}
					
				}else if(curSelObjs.Count==1 && typeCount==1) // single obstacle selected
				{
					GUI.Label (new Rect(10, 160, 100, 25), "Enemy Position");
					// The toggle's return value goes straight to setFront, and isFront is read
					// back just below, so the position matches the checkbox in the same pass.
					curSelObjs[0].GetComponent<ObstacleEnemy>().setFront(GUI.Toggle(new Rect(10, 180,100, 25), curSelObjs[0].GetComponent<ObstacleEnemy>().isFront(), "Depth +1/Front"));

					// z is rewritten on every pass, 2.5 when the flag is set and -1 otherwise,
					// while x and y are kept. Any other z the obstacle was given is replaced as
					// long as it stays selected.
					if(curSelObjs[0].GetComponent<ObstacleEnemy>().isFront()){
						
						curSelObjs[0].transform.position = new Vector3(curSelObjs[0].transform.position.x, curSelObjs[0].transform.position.y, 2.5f);
					}else{
						curSelObjs[0].transform.position = new Vector3(curSelObjs[0].transform.position.x, curSelObjs[0].transform.position.y, -1f);
					}
				} // end single obstacle selected

				
				// cactus02 properties
				typeCount = 0;
				// The Cactus02 block duplicates the cactus one field for field, with its own
				// component type.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<Cactus02Enemy>()!=null)
						typeCount++;
				
				// single/multiple cactus selected
				if(curSelObjs.Count == typeCount && curSelObjs.Count>1){
					GUI.Label (new Rect(10, 160, 100, 25), "Bullet Speed");
					str = GUI.TextField(new Rect(10, 180, 120, 20),str5, 8);
					str5=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					GUI.Label (new Rect(10, 200, 180, 25), "Shooting Ratio per sec");
					str = GUI.TextField(new Rect(10, 220, 120, 20),str6, 8);
					str6=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					GUI.Label (new Rect(10, 240, 140, 25), "Number Of Bullets");
					str = GUI.TextField(new Rect(10, 260, 120, 20),str7, 8);
					str7=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9)",string.Empty);
					
					GUI.Label (new Rect(10, 280, 100, 25), "Bullet Spread");
					str = GUI.TextField(new Rect(10, 300, 120, 20),str8, 8);
					str8=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9)",string.Empty);
					
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Enemy>().health);
							if(str3!="---")								
								float.TryParse(str3,out obj.GetComponent<Enemy>().searchRadius);
							if(str4!="---")
								int.TryParse(str4,out obj.GetComponent<Enemy>().damage);
							if(str5!="---")
								float.TryParse(str5,out obj.GetComponent<Cactus02Enemy>().bulletSpeed);
							if(str6!="---")
								float.TryParse(str6,out obj.GetComponent<Cactus02Enemy>().shootingRatio);
							if(str7!="---")
								int.TryParse(str7,out obj.GetComponent<Cactus02Enemy>().numberOfBullets);
							if(str8!="---")
								int.TryParse(str8,out obj.GetComponent<Cactus02Enemy>().bulletSpread);
						}
						
					}
					
				}else if(curSelObjs.Count==1 && typeCount==1) // single cactus selected
				{
					// A single Cactus02 is edited in place, exactly like the single cactus above
					// it.
					GUI.Label (new Rect(10, 160, 100, 25), "Bullet Speed");
					str = curSelObjs[0].gameObject.GetComponent<Cactus02Enemy>().bulletSpeed+"";
					str = GUI.TextField(new Rect(10, 180, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<Cactus02Enemy>().bulletSpeed);
					
					GUI.Label (new Rect(10, 200, 180, 25), "Shooting Ratio per sec");
					str = curSelObjs[0].gameObject.GetComponent<Cactus02Enemy>().shootingRatio+"";
					str = GUI.TextField(new Rect(10, 220, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<Cactus02Enemy>().shootingRatio);
					
					GUI.Label (new Rect(10, 240, 140, 25), "Number Of Bullets");
					str = curSelObjs[0].gameObject.GetComponent<Cactus02Enemy>().numberOfBullets+"";
					str = GUI.TextField(new Rect(10, 260, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					int.TryParse(str, out curSelObjs[0].gameObject.GetComponent<Cactus02Enemy>().numberOfBullets);
					
					GUI.Label (new Rect(10, 280, 100, 25), "Bullet Spread");
					str = curSelObjs[0].gameObject.GetComponent<Cactus02Enemy>().bulletSpread+"";
					str = GUI.TextField(new Rect(10, 300, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					int.TryParse(str, out curSelObjs[0].gameObject.GetComponent<Cactus02Enemy>().bulletSpread);

					curSelObjs[0].gameObject.GetComponent<Enemy>().setalwaysRadiusVisibility(GUI.Toggle(new Rect(10, 320, 120, 85), curSelObjs[0].gameObject.GetComponent<Enemy>().isVisualRadiusAlwaysVisible(), "Always Show VR"));
					claculateEnemyVisualRadius(curSelObjs[0]);
				} // end single cactus selected
		

				// driller properties
				typeCount = 0;
				// Driller selection test, using the same all-selected rule as the other enemy
				// types.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<DrillerEnemy>()!=null)
						typeCount++;
				
				// single/multiple driller selected
				if(curSelObjs.Count == typeCount && curSelObjs.Count>1){
					GUI.Label (new Rect(10, 160, 100, 25), "Bullet Speed");
					str = GUI.TextField(new Rect(10, 180, 120, 20),str5, 8);
					str5=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					foreach(GameObject obj in curSelObjs){
						if(str5!="---")
							float.TryParse(str5,out obj.GetComponent<DrillerEnemy>().restTime);
					}
					
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Enemy>().health);
							if(str3!="---")								
								float.TryParse(str3,out obj.GetComponent<Enemy>().searchRadius);
							if(str4!="---")
								int.TryParse(str4,out obj.GetComponent<Enemy>().damage);
							if(str5!="---")
								float.TryParse(str5,out obj.GetComponent<DrillerEnemy>().restTime);
						}
						
					}
				}else if(curSelObjs.Count==1 && typeCount==1) // single driller selected
				{
					// A single driller edits its rest time directly and offers the radius toggle
					// below it.
					GUI.Label (new Rect(10, 160, 100, 25), "Rest Time");
					str = curSelObjs[0].gameObject.GetComponent<DrillerEnemy>().restTime+"";
					str = GUI.TextField(new Rect(10, 180, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<DrillerEnemy>().restTime);
					
					curSelObjs[0].gameObject.GetComponent<Enemy>().setalwaysRadiusVisibility(GUI.Toggle(new Rect(10, 200, 120, 25), curSelObjs[0].gameObject.GetComponent<Enemy>().isVisualRadiusAlwaysVisible(), "Always Show VR"));
					claculateEnemyVisualRadius(curSelObjs[0]);
				} // end single driller selected

				// dobra properties
				typeCount = 0;
				// The Dabora block follows the blade pattern: one rest time field plus the shared
				// fields.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<DaboraEnemy>()!=null)
						typeCount++;
				
				// single/multiple dobra selected
				if(curSelObjs.Count == typeCount && curSelObjs.Count>1){
					GUI.Label (new Rect(10, 160, 100, 25), " Rest Time");
					str = GUI.TextField(new Rect(10, 180, 120, 20),str5, 8);
					str5=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					// Rest time is copied to every selected Dabora on each pass while the buffer
					// is edited.
					foreach(GameObject obj in curSelObjs){
						if(str5!="---")
							float.TryParse(str5,out obj.GetComponent<DaboraEnemy>().restTime);
					}
					
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Enemy>().health);
							if(str3!="---")								
								float.TryParse(str3,out obj.GetComponent<Enemy>().searchRadius);
							if(str4!="---")
								int.TryParse(str4,out obj.GetComponent<Enemy>().damage);
							if(str5!="---")
								float.TryParse(str5,out obj.GetComponent<DaboraEnemy>().restTime);
						}
						
					}
				}else if(curSelObjs.Count==1 && typeCount==1) // single dobra selected
				{
					// Direct rest time editing for one Dabora; a failed parse writes 0.
					GUI.Label (new Rect(10, 160, 100, 25), "Rest Time");
					str = curSelObjs[0].gameObject.GetComponent<DaboraEnemy>().restTime+"";
					str = GUI.TextField(new Rect(10, 180, 120, 20),str, 8);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]",string.Empty);
					float.TryParse(str,out curSelObjs[0].gameObject.GetComponent<DaboraEnemy>().restTime);
					
					curSelObjs[0].gameObject.GetComponent<Enemy>().setalwaysRadiusVisibility(GUI.Toggle(new Rect(10, 200, 120, 25), curSelObjs[0].gameObject.GetComponent<Enemy>().isVisualRadiusAlwaysVisible(), "Always Show VR"));
					claculateEnemyVisualRadius(curSelObjs[0]);
				} // end single dobra selected

			} // end enemies active

			
			// if ground prefabs are selected
			if(isGroundActive() &&  curSelObjs.Count==1&& curSelObjs[0].gameObject.GetComponent<BuildingBlock>()!=null){
				
				// add the properties for each level
				GUILayout.BeginVertical();
				// This block uses GUILayout, so its controls are stacked automatically from the
				// top of the scroll view instead of being placed with fixed rectangles. It is
				// drawn only for exactly one object that has a BuildingBlock.
				GUILayout.Label("Number Of Floors");
				str = curSelObjs[0].gameObject.GetComponent<BuildingBlock>().floors+"";
				// A 4-character limit caps the floor count at 9999.
				str = GUILayout.TextField(str, 4);
				str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
				// Typing changes only the floors value; refreshBuildingBlocks is not called here.
				int.TryParse(str,out curSelObjs[0].gameObject.GetComponent<BuildingBlock>().floors);
				// refreshBuildingBlocks runs only when this button is pressed, so a changed floor
				// count takes effect through that call.
				if(GUILayout.Button("refresh")){
					curSelObjs[0].GetComponent<BuildingBlock>().refreshBuildingBlocks();
				}
				GUILayout.EndVertical();
			}// enf if ground prefabs are selected

			// if air ground prefabs are selected
			if(isAirGroundActive() &&  curSelObjs.Count==1&& curSelObjs[0].gameObject.GetComponent<BuildingBlock>()!=null){
				
				// add the properties for each level
				GUILayout.BeginVertical();
				// Same floor editor as the ground block, gated on the air-ground palette instead.
				GUILayout.Label("Number Of Floors");
				str = curSelObjs[0].gameObject.GetComponent<BuildingBlock>().floors+"";
				str = GUILayout.TextField(str, 4);
				str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
				int.TryParse(str,out curSelObjs[0].gameObject.GetComponent<BuildingBlock>().floors);
				if(GUILayout.Button("refresh")){
					curSelObjs[0].GetComponent<BuildingBlock>().refreshBuildingBlocks();
				}
				GUILayout.EndVertical();
			}// enf if air ground prefabs are selected

			// if the decorations are selected
			if(isDecorationActive()&& curSelObjs.Count==1&& curSelObjs[0].gameObject.GetComponent<Decoration>()){

				// give it a slider to change depth of object
				GUI.Label (new Rect(10, 20, 100, 25), "Z-Depth");
				// Z-depth is read from the transform each pass, so the slider always starts at the
				// object's current depth.
				float val = curSelObjs[0].transform.position.z;
				// The slider covers -14.4 to 40 in z.
				val = GUI.HorizontalSlider(new Rect(10,45,100,30),val,-14.4f,40f);
				// The cast truncates toward zero, so a drag to 12.8 gives 12 and -3.6 gives -3.
				// Depth therefore moves in whole units, and the slider's lower end effectively
				// yields -14.
				val = (int)val;
				curSelObjs[0].transform.position = new Vector3(curSelObjs[0].transform.position.x,curSelObjs[0].transform.position.y,val);
				// save new value to enviroment script
				curSelObjs[0].GetComponent<enviroment>().PositionZValue = val;
				// Shows the truncated depth next to the slider.
				GUI.Label(new Rect(120, 41, 20, 20), ""+val);


				GUI.Label (new Rect(10, 60, 100, 25), "Scale");
				// Uniform scale is driven by the x component alone, and the slider's result is
				// written to all three axes.
				float valScale = curSelObjs[0].transform.localScale.x;
				// The slider range is 0 to 0.2.
				valScale = GUI.HorizontalSlider(new Rect(10,85,100,30),valScale,0f,0.2f);
					curSelObjs[0].transform.localScale = new Vector3(valScale,valScale,valScale);
			} //end if the decorations are selected



			//if collectables is active
			if(isCollectablesActive()){
				
				// add the properties for the collectables
				
				// coins
				
				int coinsCount = 0;
				// Every selected object must carry a Coins component for the shared value form to
				// appear.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<Coins>()!=null)
						coinsCount++;
				
				// single/multiple coins selected
				if(curSelObjs.Count == coinsCount && curSelObjs.Count>1){
					GUI.Label (new Rect(10, 20, 100, 25), "Add Value");
					str = GUI.TextField(new Rect(10, 40, 100, 20),str2, 4);
					str2=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"^(0-9.)",string.Empty);
					
					// Apply stores the edited buffer in each object's Collectible.toAdd, skipping
					// it while the buffer is "---".
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Collectible>().toAdd);
						}
						
					}
					
				}else if(null != curSelObjs[0].gameObject.GetComponent<Collectible>()) // single collectible selected
				{
					// Chosen when the first selected object has a Collectible, which includes the
					// single-object case; its value is edited directly with digits only.
					GUI.Label (new Rect(10, 20, 100, 25), "Add Value");
					str = curSelObjs[0].gameObject.GetComponent<Collectible>().toAdd+"";
					str = GUI.TextField(new Rect(10, 40, 100, 20),str, 4);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					// Clearing the box stores 0 in toAdd, because TryParse writes 0 on failure.
					int.TryParse(str,out curSelObjs[0].gameObject.GetComponent<Collectible>().toAdd);
				} // end single collectible selected
				
				

			}// end if collectables

						
			///=================================nature

			if(isNatureActive()){//if nature prefab is active
				
				//if single object selected
				if(curSelObjs.Count==1){
					//add the properties for each nature
					GUI.Label (new Rect(10, 20, 120, 25), "Damage");
					// Nature objects share one property, damage, edited like enemy health: digits
					// only, at most 4 characters.
					str = curSelObjs[0].gameObject.GetComponent<Nature>().damage+"";
					str = GUI.TextField(new Rect(10, 40, 120, 20),str, 4);
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					int.TryParse(str,out curSelObjs[0].gameObject.GetComponent<Nature>().damage);

					
					// Resets the shared buffers so a later multi-selection starts from "---", as
					// in the enemy block.
					str2=str3=str4=str5=str6=str7=str8="---";
				}else{ //if nature prefab is active and multiple obj are selected
					GUI.Label (new Rect(10, 20,120, 25), "Damage");
					// The shared damage text is kept in str2 between passes until Apply writes it.
					str = GUI.TextField(new Rect(10, 40, 120, 20),str2, 4);
					str2=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);

				} // end multiple obj selected

				// Stalactite properties
				int natureEnemiesCount = 0;
				// Selection test for stalactites, using the same all-selected rule as the enemy
				// blocks.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<Stalactite>()!=null)
						natureEnemiesCount++;
				
				// single/multiple stalactite selected
				if(curSelObjs.Count == natureEnemiesCount && curSelObjs.Count>1){

					// For several stalactites only the shared damage is written, and only on
					// Apply.
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Nature>().damage);
						}
					}
				}else if(null != curSelObjs[0].gameObject.GetComponent<Stalactite>()) // single nature selected
				{
					// A single stalactite gets a uniform scale slider from 0.8 to 5.2, driven by
					// its current x scale.
					GUI.Label (new Rect(10, 60, 100, 25), "Scale");
					float val = curSelObjs[0].transform.localScale.x;
					val = GUI.HorizontalSlider(new Rect(10,85,100,30),val,.8f,5.2f);
					curSelObjs[0].transform.localScale = new Vector3(val,val,val);
					
				} // end single stalactite selected
				
				// snowball properties
				natureEnemiesCount = 0;
				// Selection test for snowballs, using the same all-selected rule.
				foreach(GameObject obj in curSelObjs)
					if(obj.GetComponent<Snowball>()!=null)
						natureEnemiesCount++;
				
				// single/multiple snowball selected
				if(curSelObjs.Count == natureEnemiesCount && curSelObjs.Count>1){
					// The push force is split into two side-by-side boxes, x in str3 and y in
					// str4.
					GUI.Label (new Rect(10, 60, 100, 25), "Push Force");
					str = GUI.TextField(new Rect(10, 80, 60, 20),str3, 4);
					str3=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					
					str = GUI.TextField(new Rect(70, 80, 60, 20),str4, 4);
					str4=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);
					
					
					GUI.Label (new Rect(10, 100, 120, 25), "Distance To Shake");
					str = GUI.TextField(new Rect(10, 120, 120, 20),str5, 4);
					str5=str;
					str= System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9]",string.Empty);

					
					// Apply writes damage, both push-force components and the shake distance to
					// every selected snowball, skipping buffers still at "---".
					if(GUI.Button(new Rect (10,345,130, 40),"Apply")){
						
						foreach(GameObject obj in curSelObjs){
							if(str2!="---")
								int.TryParse(str2,out obj.GetComponent<Nature>().damage);
							if(str3!="---")								
								float.TryParse(str3,out obj.GetComponent<Snowball>().pushForce.x);
							if(str4!="---")								
								float.TryParse(str4,out obj.GetComponent<Snowball>().pushForce.y);
							if(str5!="---")								
								float.TryParse(str5,out obj.GetComponent<Snowball>().distanceToShake);
						}
						
					}
					
				}else if(null != curSelObjs[0].gameObject.GetComponent<Snowball>())
				{
					GUI.Label (new Rect(10, 60, 100, 25), "Push Force");
					// A single snowball reuses str3 to str5 as its working text instead of a
					// temporary, then parses the x component back into pushForce.
					str3 = curSelObjs[0].gameObject.GetComponent<Snowball>().pushForce.x+"";
					str3 = GUI.TextField(new Rect(10, 80, 60, 20),str3, 4);
					// Digits, the point and, for the push force, the minus sign survive, so "-2.5"
					// stays -2.5. The level file keeps whole numbers of them.
					str3= System.Text.RegularExpressions.Regex.Replace(str3, @"[^0-9.-]",string.Empty);
					float.TryParse(str3,out curSelObjs[0].gameObject.GetComponent<Snowball>().pushForce.x);
					
					// The y component follows the same path in the box to the right of x.
					str4 = curSelObjs[0].gameObject.GetComponent<Snowball>().pushForce.y+"";
					str4 = GUI.TextField(new Rect(70, 80, 60, 20),str4, 4);
					str4= System.Text.RegularExpressions.Regex.Replace(str4, @"[^0-9.-]",string.Empty);
					float.TryParse(str4,out curSelObjs[0].gameObject.GetComponent<Snowball>().pushForce.y);
										
					
					GUI.Label (new Rect(10, 100, 120, 25), "Distance To Shake");
					// The shake distance keeps digits and dots only, so it cannot be typed as
					// negative.
					str5 = curSelObjs[0].gameObject.GetComponent<Snowball>().distanceToShake+"";
					str5 = GUI.TextField(new Rect(10, 120, 120, 20),str5, 4);
					str5= System.Text.RegularExpressions.Regex.Replace(str5, @"[^0-9.]",string.Empty);
					float.TryParse(str5,out curSelObjs[0].gameObject.GetComponent<Snowball>().distanceToShake);
					
				} // end single snowball selected
			} // end nature enemies
			
		}else{
			// Reached only with an empty selection, which is why every curSelObjs[0] read above
			// sits under the outer Count check.
			isPropertyVisible = false;
		}
		
		// Must pair with BeginScrollView on every path, or GUI clipping and layout state stay
		// unbalanced.
		GUI.EndScrollView ();
		// With no rectangle, the whole window acts as a drag handle. It comes last so the controls
		// drawn earlier get mouse events first.
		GUI.DragWindow();
	}

	// Shows the enemy's search radius as its "visual-radius" disc, sized to the radius.
	void claculateEnemyVisualRadius(GameObject enemy){
		// FindChild looks only among the direct children for the named object. With no such child,
		// the call does nothing.
		Transform visualRadius = enemy.transform.FindChild("visual-radius");
		if(visualRadius != null){
			// The disc's scale is a diameter, so a search radius of 3.5 gives an x and y scale of
			// 7.
			float diameter = enemy.GetComponent<Enemy>().searchRadius * 2;
			// The disc's own z scale is kept, so only its footprint grows.
			visualRadius.localScale = new Vector3(diameter, diameter, visualRadius.localScale.z);
			// The renderer is switched on every time this runs, which is on every pass while a
			// single enemy with the toggle is shown.
			visualRadius.GetComponent<MeshRenderer>().enabled = true;
		}
	}

	// Turns the enemy a quarter turn about the vertical, edge-on and back again.
	void togglePerpendicular(GameObject enemy){
		// The flag lives on the Enemy component, so the blade's orientation state stays with the
		// object rather than the editor.
		Enemy enemyScript = enemy.GetComponent<Enemy>();
		// The flag is flipped before rotating, so the next line reads the new state.
		enemyScript.setPerpendicular(!enemyScript.isPerpendicular());
		// Becoming perpendicular turns +90 degrees about world Y and returning turns -90, so two
		// presses restore the starting orientation. Space.World keeps the axis independent of any
		// tilt the object already has.
		enemy.transform.Rotate(new Vector3(0, enemyScript.isPerpendicular() ? 90 : -90, 0), Space.World);
	}
}
