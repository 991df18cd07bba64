/*
 * Draws the twelve edges of a box around a game object in cyan using GL immediate-mode lines. Init
 * does it all in one call: it stores the object, takes the box from the collider or from the child
 * mesh renderers, rebuilds the eight corners, binds a shared material and emits the line pairs.
 * show and hide only set the flag that Init checks first.
 */
using UnityEngine;
using System.Collections.Generic;

public class CalculateBounds  {

    private GameObject obj;
    private Vector3 topFrontLeft;
    private Vector3 topFrontRight;
    private Vector3 topBackLeft;
    private Vector3 topBackRight;
    private Vector3 bottomFrontLeft;
    private Vector3 bottomFrontRight;
    private Vector3 bottomBackLeft;
    private Vector3 bottomBackRight;

    private bool colliderBased = true;

    /// <summary>
    /// UpdateCorners fills this in a fixed order. Indices 0 to 3 walk around the top face and 4 to
    /// 7 walk around the bottom face in the same order, so index i and index i+4 lie one above the
    /// other.
    /// </summary>
    private List<Vector3> corners = new List<Vector3>();

    static Material lineMaterial;

    private bool display = true;

    private Bounds bound;
    private Quaternion quat ;

    public void Init(GameObject objct , Collider col)
    {
       obj = objct;
        // When hidden, only the object reference is updated, and the bounds, corners and drawing
        // are skipped.
        if (!display)
            return;

        if (colliderBased)
        {
            bound = col.bounds;
        }
        else
        {
            bound = new Bounds(objct.transform.position, Vector3.zero);

            MeshFilter[] meshs = objct.GetComponentsInChildren<MeshFilter>();

            foreach (MeshFilter mf in meshs)
            {
                bound.Encapsulate(mf.renderer.bounds);
            }
        }
        UpdateCorners();
        CreateLineMaterial();

        GL.Begin(GL.LINES);
        GL.Color(Color.cyan);
        // Each pass emits three vertex pairs: a top-face edge to the next corner (3 wraps to 0), a
        // vertical edge down to corner under+4, and the matching bottom-face edge. Four passes
        // give all twelve edges; for example, under 3 joins 3-0, 3-7 and 7-4.
        for (int under = 0; under < 4; ++under)
        {
            GL.Vertex3(corners[under].x, corners[under].y, corners[under].z);
            int _under = (under + 1) % 4;
            GL.Vertex3(corners[_under].x, corners[_under].y, corners[_under].z);

            //upper
            int upper = under + 4;
              GL.Vertex3(corners[under].x, corners[under].y, corners[under].z);
            GL.Vertex3(corners[upper].x, corners[upper].y, corners[upper].z);


            GL.Vertex3(corners[upper].x, corners[upper].y, corners[upper].z);
            int _upper = 4 + ((under + 1) % 4);
            GL.Vertex3(corners[_upper].x, corners[_upper].y, corners[_upper].z);
        }
        GL.End();
    }
    void UpdateCorners()
    {
        corners.Clear();

        // Each corner is the center plus the half-size extents, with each axis sign flipped as
        // needed and rotated by quat. For example, center (0,0,0), extents (1,2,3) and an identity
        // rotation put topFrontLeft at (-1,2,3).
        Vector3 objectCenter = bound.center;

                topFrontRight = objectCenter + quat * Vector3.Scale(bound.extents, new Vector3(1, 1, 1));
                corners.Add(topFrontRight);

                topFrontLeft = objectCenter + quat * Vector3.Scale(bound.extents, new Vector3(-1, 1, 1));
                corners.Add(topFrontLeft);

                topBackRight = objectCenter + quat * Vector3.Scale(bound.extents, new Vector3(1, 1, -1));

                topBackLeft = objectCenter + quat * Vector3.Scale(bound.extents, new Vector3(-1, 1, -1));
                corners.Add(topBackLeft);

                // This is added after topBackLeft so that consecutive indices are neighbours
                // around the face, and the bottom face repeats this order.
                corners.Add(topBackRight);

                bottomFrontRight = objectCenter + quat * Vector3.Scale(bound.extents, new Vector3(1, -1, 1));
                corners.Add(bottomFrontRight);

                bottomFrontLeft = objectCenter + quat * Vector3.Scale(bound.extents, new Vector3(-1, -1, 1));
                corners.Add(bottomFrontLeft);

                bottomBackRight = objectCenter + quat * Vector3.Scale(bound.extents, new Vector3(1, -1, -1));

                bottomBackLeft = objectCenter + quat * Vector3.Scale(bound.extents, new Vector3(-1, -1, -1));
                corners.Add(bottomBackLeft);

                corners.Add(bottomBackRight);
  
    }

   void CreateLineMaterial()
    {
        if (!lineMaterial)
        {
            lineMaterial = new Material("Shader \"Lines/Colored Blended\" {" +
                "SubShader { Pass {" +
                "    BindChannels { Bind \"Color\",color }" +
                "   Blend SrcAlpha OneMinusSrcAlpha " +
                "   ZWrite Off Cull Off Fog { Mode Off } } } }");

            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }

        lineMaterial.SetPass(0);
    }
    public void show()
    {
        display = true;
    }

    public void hide()
    {
        display = false;
    }
   
}
