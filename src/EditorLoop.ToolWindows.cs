/*
 * Draws the level editor's IMGUI tool windows and moves whatever is being placed. The palette
 * windows for obstacles, stunts and nature clone a prefab when its button is held, give it a
 * numbered name from createdElement, and mark the editor as creating and dragging with a type
 * string. refreshMovingObjects then reads that type string to move the clone or the current
 * selection to the pointer, snapping air grounds through calculateGridPosition. The layers window
 * shows or hides the object lists by category, the selection window edits curSelObjs, and
 * GenerateRandomLevel fills groundArray with random ground pieces. detectInputBehaviour turns
 * touches into the isLeftMouseDown flag, ignoring them while an IMGUI control is active.
 */
using UnityEngine;
using System.Collections.Generic;
using P31RestKit;

using ArabicSupport;

using System.Linq;

public partial class EditorLoop : gameManager
{

    /// <summary>
    /// Window callback that shows scene totals; each label calls its getter again every time the
    /// window is drawn, so the figures are recomputed from the current lists rather than stored.
    /// </summary>
    void drawDataAnalyticsMenu(int windowID)
    {

        GUILayout.BeginVertical();


        GUILayout.Label(  "Enemy Number: [" +     enemyArray.Count + "] -> total health: [" + getTotalNumberOfEnemiesHealth() + "] -> total DNA: [" + getTotalDNAFromEnemies() + "]");
        GUILayout.Label("Total tree: ["  + getTotalTree()    + "] -> DNA: [" + getTotalTreeDNA() + "]");
        GUILayout.Label("Total DNA in Scene: [" + getTotlaDNAInScene() + "]" );

        GUILayout.Label("Total boost: ["+ getTotalBoost() +"] -> Value: [" + getTotalBoostValues() + "]");
        GUILayout.Label("Total repair : [" + getTotalRepairValues() + "]");
        GUILayout.Label("Total collectable AptaFunds : [" + getTotalCollectableAptaFunds() + "]");
        GUILayout.Label("Still Needed Ammo : [" + getNeededAmmo() + "]");


        GUILayout.EndVertical();
        // With no rectangle, DragWindow lets the whole window be dragged wherever no control takes
        // the click; it is called last in each window here so the controls get the event first.
        GUI.DragWindow();
    }

    /// <summary>
    /// Palette of obstacle prefabs in a horizontal scroll strip; obstaclesObjTex must hold a
    /// texture at each index of obstaclesObj, since button i draws obstaclesObjTex[i].
    /// </summary>
    void drawObstaclesMenu(int windowID)
    {

        // Content width is 50 per prefab, e.g. 10 prefabs give 500 plus 3, so the strip scrolls
        // once that exceeds the screenWidth - 20 view.
        int elemWidth = obstaclesObj.Count * 50;

        // The scroll offset is kept in obstScroll between frames; BeginScrollView returns the new
        // offset after the user scrolls.
        obstScroll = GUI.BeginScrollView( new Rect(10,15, screenWidth - 20,80) , obstScroll ,
            new Rect(10,10, elemWidth + 3, 60) );

        int offsetx = 10;

        for (int i = 0; i < obstaclesObj.Count; i++)
        {

            // RepeatButton reports true on every frame it is held, so the notCreating check below
            // keeps one hold from spawning a clone per frame.
            if(GUI.RepeatButton(new Rect(offsetx, 22, 50,50), obstaclesObjTex[i]))
            {
                if(notCreating)
                {
                    creating(true);
                    draging(true);

                    var mousePos = Input.mousePosition;
                    // ScreenToWorldPoint reads z as the distance in front of the camera, so the
                    // absolute camera z is used as the depth at which the pointer is projected.
                    mousePos.z = Mathf.Abs( Camera.main.transform.position.z );
                    var position = Camera.main.ScreenToWorldPoint (mousePos);
                    Quaternion rotation = Quaternion.Euler(new Vector3(90,180,0));

                    // The clone is held in creationtmp, which the drag code moves from then on.
                    creationtmp = (GameObject)Instantiate(obstaclesObj[i].gameObject , position, rotation );

                    var newName = creationtmp.gameObject.name.ToString();
                    // Instantiate names a clone after its prefab with "(Clone)" appended, and that
                    // suffix is 7 characters; removing them and adding the counter gives names
                    // such as Rock_12 for a prefab Rock when createdElement is 12.
                    newName = newName.Remove(creationtmp.gameObject.name.Length - 7,7 );
                    newName = newName + "_" + createdElement;
                    creationtmp.gameObject.name = newName;
                    // Kinematic so physics does not move the obstacle while it follows the
                    // pointer.
                    creationtmp.GetComponent<Rigidbody>().isKinematic = true;
                    createdElement ++;

                    setDragginType("obstacles");

                }
               

            }

            // refreshMovingObjects has no obstacles case, so a dragged obstacle is moved here;
            // being inside the loop, this runs once per palette button, each time to the same
            // pointer position, and not at all if the palette is empty.
            if(draging() && draggingType == "obstacles")
            {

                     var mousePos = new Vector3(Input.mousePosition.x,Input.mousePosition.y, Mathf.Abs( Camera.main.transform.position.z ));
                    var position = Camera.main.ScreenToWorldPoint (mousePos);


                        creationtmp.transform.position = position;

            }

            offsetx += 50;

        }

        GUI.EndScrollView();

        GUI.DragWindow();

    }


     /// <summary>
     /// Same strip as the obstacles palette for stunts, except that clones keep the identity
     /// rotation and their Rigidbody is left alone; their dragging is handled by the stunts case of
     /// refreshMovingObjects.
     /// </summary>
     void drawStuntsMenu(int windowID)
    {

        int elemWidth = stuntsObj.Count * 50;

        stuntsScroll = GUI.BeginScrollView( new Rect(10,15, screenWidth - 20,80) , stuntsScroll ,
            new Rect(10,10, elemWidth + 3, 60) );

        int offsetx = 10;

        for (int i = 0; i < stuntsObj.Count; i++)
        {

            if(GUI.RepeatButton(new Rect(offsetx, 22, 50,50), stuntsObjTex[i]))
            {
                if(notCreating)
                {
                    creating(true);
                    draging(true);

                    var mousePos = Input.mousePosition;
                    mousePos.z = Mathf.Abs( Camera.main.transform.position.z );
                    var position = Camera.main.ScreenToWorldPoint (mousePos);
                    Quaternion rotation = Quaternion.Euler(new Vector3(0,0,0));

                    creationtmp = (GameObject)Instantiate(stuntsObj[i].gameObject , position, rotation );

                    var newName = creationtmp.gameObject.name.ToString();
                    newName = newName.Remove(creationtmp.gameObject.name.Length - 7,7 );
                    newName = newName + "_" + createdElement;
                    creationtmp.gameObject.name = newName;
                    createdElement ++;

                    setDragginType("stunts");

                }
               

            }

            offsetx += 50;

        }

        GUI.EndScrollView();

        GUI.DragWindow();

    }

    /// <summary>
    /// Nature palette, built the same way as the stunts palette and moved by the nature case of
    /// refreshMovingObjects.
    /// </summary>
    void drawNatureMenu(int windowID)
    {

        int elemWidth = natureObj.Count * 50;

        natureScroll = GUI.BeginScrollView( new Rect(10,15, screenWidth - 20,80) , natureScroll ,
            new Rect(10,10, elemWidth + 3, 60) );

        int offsetx = 10;

        for (int i = 0; i < natureObj.Count; i++)
        {

            if(GUI.RepeatButton(new Rect(offsetx, 22, 50,50), natureObjTex[i]))
            {
                if(notCreating)
                {
                    creating(true);
                    draging(true);

                    var mousePos = Input.mousePosition;
                    mousePos.z = Mathf.Abs( Camera.main.transform.position.z );
                    var position = Camera.main.ScreenToWorldPoint (mousePos);
                    Quaternion rotation = Quaternion.Euler(new Vector3(0,0,0));

                    creationtmp = (GameObject)Instantiate(natureObj[i].gameObject , position, rotation );

                    var newName = creationtmp.gameObject.name.ToString();
                    newName = newName.Remove(creationtmp.gameObject.name.Length - 7,7 );
                    newName = newName + "_" + createdElement;
                    creationtmp.gameObject.name = newName;
                    createdElement ++;

                    setDragginType("nature");

                }
               

            }

            offsetx += 50;

        }

        GUI.EndScrollView();

        GUI.DragWindow();

    }

    /// <summary>
    /// Layer toggles; after drawing them it walks each object list to match its active state to the
    /// toggle, and because this runs each time the window is drawn, the lists are kept in step
    /// while the window is shown.
    /// </summary>
    void drawLayersMenu(int windowID)
    {

        GUILayout.BeginVertical();

        if( GUILayout.Button("All  On/Off"))
        {

            // The button turns everything off only when all eight layers are on; with any one off,
            // e.g. just nature hidden, it turns all eight on.
            if(groundLayer && airgroundLayer && enemyLayer && collectablesLayer && decorationLayer && ObstaclesLayer && stuntsLayer && natureLayer  )
            {
                groundLayer = airgroundLayer = enemyLayer = collectablesLayer = decorationLayer = ObstaclesLayer = stuntsLayer = natureLayer  = false;
            }
            else
            {
                groundLayer = airgroundLayer = enemyLayer = collectablesLayer = decorationLayer = ObstaclesLayer = stuntsLayer = natureLayer = true;
            }

        }

        GUILayout.Space(10);

        groundLayer = GUILayout.Toggle(groundLayer , "Ground");
        airgroundLayer = GUILayout.Toggle(airgroundLayer , "Air Ground");
        enemyLayer = GUILayout.Toggle(enemyLayer , "Enemies");
        collectablesLayer = GUILayout.Toggle(collectablesLayer , "Collectables");
        decorationLayer = GUILayout.Toggle(decorationLayer , "Decoration");
        ObstaclesLayer = GUILayout.Toggle(ObstaclesLayer , "Obstacles");
        stuntsLayer = GUILayout.Toggle(stuntsLayer , "stunts");
        natureLayer = GUILayout.Toggle(natureLayer , "nature");


        GUILayout.EndVertical();

        // Index 0 and the last ground are never switched by this loop. In every loop here the walk
        // stops at the first object already in the wanted state, so objects after it keep whatever
        // state they have; e.g. hiding grounds while ground 1 is already inactive changes nothing.
        for (int i = 1; i < groundArray.Count-1; i++)
        {
            if(groundLayer == false)
            {
                if(groundArray[i].active)
                {
                    groundArray[i].SetActiveRecursively(false);
                }else
                {
                    break;
                }
            }
            else
            {
                if(groundArray[i].active == false)
                {
                    groundArray[i].SetActiveRecursively(true);
                }else 
                {
                    break;
                }
            }
        }


        // Same walk as for grounds, but over the whole air list from index 0; the loops for the
        // other lists below follow this pattern.
        for (int i = 0; i < airArray.Count; i++)
        {
            if(airgroundLayer == false)
            {
                if(airArray[i].active)
                {
                    airArray[i].SetActiveRecursively(false);
                }else
                {
                    break;
                }
            }
            else
            {
                if(airArray[i].active == false)
                {
                    airArray[i].SetActiveRecursively(true);
                }else 
                {
                    break;
                }
            }
        }


        for (int i = 0; i < enemyArray.Count; i++)
        {
            if(enemyLayer == false)
            {
                if(enemyArray[i].active)
                {
                    enemyArray[i].SetActiveRecursively(false);
                }else
                {
                    break;
                }
            }
            else
            {
                if(enemyArray[i].active == false)
                {
                    enemyArray[i].SetActiveRecursively(true);
                }else 
                {
                    break;
                }
            }
        }

        for (int i = 0; i < collectablesArray.Count; i++)
        {
            if(collectablesLayer == false)
            {
                if(collectablesArray[i].active)
                {
                    collectablesArray[i].SetActiveRecursively(false);
                }else
                {
                    break;
                }
            }
            else
            {
                if(collectablesArray[i].active == false)
                {
                    collectablesArray[i].SetActiveRecursively(true);
                }else 
                {
                    break;
                }
            }
        }

        for (int i = 0; i < decorationArray.Count; i++)
        {
            if(decorationLayer == false)
            {
                if(decorationArray[i].active)
                {
                    decorationArray[i].SetActiveRecursively(false);
                }else
                {
                    break;
                }
            }
            else
            {
                if(decorationArray[i].active == false)
                {
                    decorationArray[i].SetActiveRecursively(true);
                }else 
                {
                    break;
                }
            }
        }

        for (int i = 0; i < obstaclesArray.Count; i++)
        {
            if(ObstaclesLayer == false)
            {
                if(obstaclesArray[i].active)
                {
                    obstaclesArray[i].SetActiveRecursively(false);
                }else
                {
                    break;
                }
            }
            else
            {
                if(obstaclesArray[i].active == false)
                {
                    obstaclesArray[i].SetActiveRecursively(true);
                }else 
                {
                    break;
                }
            }
        }

        for (int i = 0; i < stuntsArray.Count; i++)
        {
            if(stuntsLayer == false)
            {
                if(stuntsArray[i].active)
                {
                    stuntsArray[i].SetActiveRecursively(false);
                }else
                {
                    break;
                }
            }
            else
            {
                if(stuntsArray[i].active == false)
                {
                    stuntsArray[i].SetActiveRecursively(true);
                }else 
                {
                    break;
                }
            }
        }

        for (int i = 0; i < natureArray.Count; i++)
        {
            if(natureLayer == false)
            {
                if(natureArray[i].active)
                {
                    natureArray[i].SetActiveRecursively(false);
                }else
                {
                    break;
                }
            }
            else
            {
                if(natureArray[i].active == false)
                {
                    natureArray[i].SetActiveRecursively(true);
                }else 
                {
                    break;
                }
            }
        }




        GUI.DragWindow();
    }

    /// <summary>
    /// Lists the selected objects, one row each; the name button's result is ignored, so it only
    /// shows the name.
    /// </summary>
    void drawSelectionMenu( int windowID )
    {
        GUILayout.BeginVertical();


        if(  GUILayout.Button("--Clear Selection--"))
        {
            emptySelection();
        }

        GUILayout.Space(5);

        // A copy is walked, since removeFromSelection and emptySelection change curSelObjs.
        foreach(GameObject obj in curSelObjs.ToArray())
        {
            GUILayout.BeginHorizontal();

                GUILayout.Button(obj.name);
                if(GUILayout.Button("-"))
                {
                    removeFromSelection(obj);
                }

                // Narrows the selection to this one object by clearing the selection and then
                // adding the object back.
                if(GUILayout.Button("[]"))
                {
                    emptySelection();
                    addToSelection(obj);
                }

            GUILayout.EndHorizontal();
        }



        GUILayout.EndVertical();

        GUI.DragWindow();
    }


    /// <summary>
    /// Random.Range with ints excludes the upper bound, so this gives 30 to 49, and the &lt;= loop
    /// then creates one more: 31 to 50 grounds.
    /// </summary>
    void GenerateRandomLevel()
    {

        int numberOfGrounds = Random.Range(30,50);

        for (int i = 0; i <= numberOfGrounds; i++)
        {
            // Indices 0 and 1 of groundObj are never chosen; the pick runs from 2 to
            // groundObj.Count - 1.
            int randGround = Random.Range(2, groundObj.Count);

            GameObject ground;
            ground = (GameObject)Instantiate(groundObj[randGround].gameObject , new Vector3(0,0,0) , Quaternion.identity );

            var newName = ground.gameObject.name.ToString();
            newName = newName.Remove(ground.gameObject.name.Length - 7,7 );
            newName = newName + "_" + createdElement;
            ground.gameObject.name = newName;

            // Range(0,2) gives 0 or 1, so about half the pieces are flipped.
            if(Random.Range(0,2) == 1)
            {
                flipGround( ground );
            }

            // Inserting before the last entry keeps whatever is last in groundArray at the end,
            // and the layers loop leaves that last entry untouched too.
            groundArray.Insert( groundArray.Count-1 , ground ); // insert the ground to background in the list !!

            createdElement ++;
        }

        // Every piece is created at the origin, so positions come only from
        // refreshGroundsPosition, which is called once after all inserts.
        refreshGroundsPosition();
    }

    /// <summary>
    /// Only records the message and raises isDisplayMsg; nothing is drawn here.
    /// </summary>
    public void displayError(string msg)
    {
        msgLog = msg;
        isDisplayMsg = true;
    }

    /// <summary>
    /// Runs only while dragging and moves the object by draggingType: during creation it moves
    /// creationtmp, otherwise the selection. Ground uses curSelObjs[0] while decoration,
    /// collectibles, stunts, enemy and nature use curSelObj, so those must refer to the object
    /// being moved. Types with no case here, such as obstacles, are not moved by this method.
    /// </summary>
    void refreshMovingObjects()
    {

        if( draging())
        {

            if(draggingType == "ground" )
            {

                var mousePos = new Vector3(Input.mousePosition.x,Input.mousePosition.y, Mathf.Abs( Camera.main.transform.position.z ));
                var position = Camera.main.ScreenToWorldPoint (mousePos);

                if(creating())
                {
                    creationtmp.transform.position =  position ;
                }
                else
                {
                    curSelObjs[0].transform.position = position;
                }
               
            }

            if(draggingType == "air" )
            {
                
                // Air grounds do not follow the pointer freely; they jump to the nearest grid
                // point, and they are moved through creationtmp whether or not a new object is
                // being created.
                creationtmp.transform.position = calculateGridPosition(creationtmp) ;

                // refreshAirGroundsPosition is called only for an air ground with no linked
                // parent.
                if(creationtmp.GetComponent<Ground>().getLinkedAirGroundParent() == null)
                {
                    refreshAirGroundsPosition(creationtmp.gameObject);
                }

            }

            if(draggingType == "decoration" )
            {
                

                float spriteZ = 0;
                if(creating())
                {
                    spriteZ = creationtmp.GetComponent<enviroment>().PositionZValue;
                }
                else
                {
                    spriteZ = curSelObj.GetComponent<enviroment>().PositionZValue;
                }

                // The depth is the distance from the camera to the sprite's own plane, e.g. camera
                // z -10 and PositionZValue 5 give 15, so the pointer is projected onto that plane;
                // z is then set to spriteZ exactly so the sprite keeps its layer depth.
                var mousePos = new Vector3(Input.mousePosition.x,Input.mousePosition.y, Mathf.Abs( Camera.main.transform.position.z - spriteZ));
                var position = Camera.main.ScreenToWorldPoint (mousePos);

                position = new Vector3(position.x , position.y , spriteZ);

                if(creating())
                {
                    creationtmp.transform.position =  position;
                }
                else
                {
                    curSelObj.transform.position = position;
                }



                    

            }


            if(draggingType == "collectibles" )
            {

                var mousePos = new Vector3(Input.mousePosition.x,Input.mousePosition.y, Mathf.Abs( Camera.main.transform.position.z ));
                var position = Camera.main.ScreenToWorldPoint (mousePos);


                if(creating())
                {
                    creationtmp.transform.position =  position ;
                }
                else
                {
                    curSelObj.transform.position = position;
                }
               
            }

            if(draggingType == "stunts" )
            {
                var mousePos = new Vector3(Input.mousePosition.x,Input.mousePosition.y, Mathf.Abs( Camera.main.transform.position.z ));
                var position = Camera.main.ScreenToWorldPoint (mousePos);


                if(creating())
                {
                    creationtmp.transform.position =  position ;
                }
                else
                {
                    curSelObj.transform.position = position;
                }
               
            }


            if(draggingType == "enemy" )
            {

                var mousePos = new Vector3(Input.mousePosition.x,Input.mousePosition.y, Mathf.Abs( Camera.main.transform.position.z ));
                var position = Camera.main.ScreenToWorldPoint (mousePos);


                if(creating())
                {
                    creationtmp.transform.position =  position ;
                }
                else
                {
                    curSelObj.transform.position = position;
                }
               
            }


            if(draggingType == "nature" )
            {
                var mousePos = new Vector3(Input.mousePosition.x,Input.mousePosition.y, Mathf.Abs( Camera.main.transform.position.z ));
                var position = Camera.main.ScreenToWorldPoint (mousePos);


                if(creating())
                {
                    creationtmp.transform.position =  position ;
                }
                else
                {
                    curSelObj.transform.position = position;
                }
               
            }

        }

    }

    /// <summary>
    /// Snaps the pointer to the grid anchored at TheGrid's position, rounding each axis to the
    /// nearest multiple of sizeOfGridBox with halves rounded away from zero; the returned z is the
    /// object's own z.
    /// </summary>
    public Vector3 calculateGridPosition(GameObject obj)
    {
        var mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(Camera.main.transform.position.z));
        var position = Camera.main.ScreenToWorldPoint(mousePos);

        var rePos = TheGrid.transform.position;

        // Working relative to the grid origin lets the grid sit anywhere; the origin is added back
        // in the returned vector.
        var mpos = getMousePosition() - rePos;

        float xx; float yy;
        float lx = mpos.x / sizeOfGridBox; float ly = mpos.y / sizeOfGridBox;

        // Positive case: a fraction of 0.5 or more rounds up. With sizeOfGridBox 2 and mpos.x 3.2,
        // lx is 1.6 with fraction 0.6, so Ceil gives 2 and xx is 4; mpos.x 2.6 gives 1.3, and
        // Floor gives xx 2.
        if (lx > 0)
        {
            xx = getDecimal(lx) >= 0.5 ? sizeOfGridBox * Mathf.Ceil(mpos.x / sizeOfGridBox) : sizeOfGridBox * Mathf.Floor(mpos.x / sizeOfGridBox);
        }
        else
        {
            // For zero or negative values getDecimal is zero or negative, so its size is compared:
            // mpos.x -3.2 gives lx -1.6, Floor gives -2 and xx -4, while -2.6 gives -1.3, Ceil
            // gives -1 and xx -2.
            xx = Mathf.Abs(getDecimal(lx)) >= 0.5 ? sizeOfGridBox * Mathf.Floor(mpos.x / sizeOfGridBox) : sizeOfGridBox * Mathf.Ceil(mpos.x / sizeOfGridBox);
        }

        // The y axis is rounded the same way as x.
        if (ly > 0)
        {
            yy = getDecimal(ly) >= 0.5 ? sizeOfGridBox * Mathf.Ceil(mpos.y / sizeOfGridBox) : sizeOfGridBox * Mathf.Floor(mpos.y / sizeOfGridBox);
        }
        else
        {
            yy = Mathf.Abs(getDecimal(ly)) >= 0.5 ? sizeOfGridBox * Mathf.Floor(mpos.y / sizeOfGridBox) : sizeOfGridBox * Mathf.Ceil(mpos.y / sizeOfGridBox);
        }

        return new Vector3( rePos.x + xx, rePos.y + yy, obj.transform.position.z);
        
    }


    /// <summary>
    /// The load and save windows sit at fixed offsets from the main window, so they follow it when
    /// it is dragged; e.g. main at (100, 50) puts load at (230, 60) and save at (230, 81).
    /// </summary>
    void updatePositionOfMainMenu()
    {

        startPosX = (int)mainRect.x;
        startPosY = (int)mainRect.y;

        loadRect = new UnityEngine.Rect(startPosX + 130, startPosY + 10 , 170 , 260 );
        saveRect = new UnityEngine.Rect(startPosX + 130, startPosY + 31 , 200 , 150 );

    }


    /// <summary>
    /// Turns touch state into isLeftMouseDown. GUIUtility.hotControl is 0 when no IMGUI control
    /// holds the pointer, so touches that go to a button or window do not count; while a control
    /// does hold it, the flag is left as it was.
    /// </summary>
    void detectInputBehaviour ()
    {

        if( Input.touchCount > 0 && GUIUtility.hotControl == 0)
        {
            isLeftMouseDown = true;
        }

        if(Input.touchCount > 0 )
        {
            if(Input.GetTouch(0).phase == TouchPhase.Moved && GUIUtility.hotControl == 0)
            {
                isLeftMouseDown = true;
            }

        }      

        // The flag is cleared only when no finger is down.
        if(Input.touchCount == 0 && GUIUtility.hotControl == 0)
        {
            isLeftMouseDown = false;
        }




        // Three touches whose phases are all Ended in the same frame clear the selection; a
        // staggered lift, where the fingers end in different frames, does not.
        if(Input.touchCount == 3)
        {

            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if(Input.GetTouch(1).phase == TouchPhase.Ended)
                {
                    if(Input.GetTouch(2).phase == TouchPhase.Ended && GUIUtility.hotControl == 0)
                    {
                        emptySelection();
                    }
                }
            }





        }



    }

    /// <summary>
    /// The mouse on the z = 0 plane, as calculateGridPosition works it out.
    /// </summary>
    Vector3 getMousePosition()
    {
        var mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(Camera.main.transform.position.z));
        return Camera.main.ScreenToWorldPoint(mousePos);
    }

    /// <summary>
    /// The fraction keeps the sign of the input, because the cast cuts toward zero: -1.6 gives -0.6.
    /// </summary>
    float getDecimal(float number)
    {
        return number - (int)number;
    }
}
