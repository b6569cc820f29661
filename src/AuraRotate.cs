/*
 * Spins the object about its z axis from a random starting angle on each enable. When
 * isUpdateSprite is set, it also cycles a UISprite through the six names ctg_uigq_001 to
 * ctg_uigq_006 every 0.2 seconds.
 */
using UnityEngine;

public class AuraRotate : MonoBehaviour {

	public float speed = 60f;
	public bool isUpdateSprite;

	string[] SpList = new string[6];
	private int index;

	void Start () {
		if(isUpdateSprite)
		{
			for(int i=0; i < 6; i++)
			{
				SpList[i] = "ctg_uigq_00" + (i+1).ToString();
			}

			InvokeRepeating("UpdateAnimation",0.05f,0.2f);
		}
	}
	void OnEnable()
	{
		int randomAngle = Random.Range(0,360);
		transform.Rotate(Vector3.back * randomAngle);
	}
	void Update () {
		transform.Rotate (Vector3.back * speed *Time.deltaTime);
	}

	public void UpdateAnimation()
	{
		GetComponent<UISprite>().spriteName = SpList[index];
		index++;
		if(index >= 6)
		{
			index = 0;

		}
	}

}
