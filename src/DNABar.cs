/*
 * Draws a horizontal bar whose visible width follows a count by clipping the bar texture with a
 * GUI group, plus a backing texture. updateDNAGUI issues GUI calls, so it belongs in an OnGUI
 * pass.
 */
using UnityEngine;

public class DNABar : MonoBehaviour
{
	public Texture2D texture;
	public Texture2D backTexture;
	public Rect textureCrop = new Rect(0, 0, 359, 33);
    public Vector2 position;
    public Vector2 backOffset;
	public void setDNAGUI(int n)//coin amonout
	{
		 // Width is a fraction of the texture: n = 100 shows the full bar and n = 50 shows half of
		 // it.
		 textureCrop = new Rect(0, 0, n*0.01f, 33);
		
	}
	public void updateDNAGUI()
	{
		GUI.BeginGroup(new Rect(position.x,
							position.y,
							texture.width*textureCrop.width,
							texture.height*textureCrop.height));

    	GUI.DrawTexture(new Rect(texture.width *textureCrop.x, 
                           					 texture.height*textureCrop.y,
                          			 		 texture.width, 
                           		 			 texture.height), 
                   	texture);
   		GUI.EndGroup();
		
		
		//back texture
		GUI.DrawTexture(new Rect(position.x - backOffset.x,
		                         position.y - backOffset.y,
		                         backTexture.width,
		                         backTexture.height),
		                         backTexture);
	}
}
