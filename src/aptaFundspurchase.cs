/*
 * Holds a product's fund amount, ID and price label. setFormatedPrice writes placeholder text.
 */
using UnityEngine;

public class aptaFundspurchase : MonoBehaviour {


	public int addValue;
	public string ProductID;
	public TextMesh formatedText;
	

	public void setFormatedPrice(){
		formatedText.text = "none";
	}
}
