/*
 * Animates a dropped item. On enable it flies from its start point toward a random point below it,
 * and 0.6 seconds later it starts bouncing in place. About 1.5 seconds after enable the bounce
 * stops, the component disables itself, and 0.3 seconds later FlyToTheTarget is enabled. Motion
 * runs in FixedUpdate, and the delayed steps are coroutines built by ManagerCtrl.DelayFunc.
 */
using UnityEngine;
public class ItemDrop : MonoBehaviour
{
	public float speed = 2.0f;
	public float Rotatespeed = 1.0f;//旋转的速度
	public float time = 0.5f;
	public float g = -10.0f;

	public Transform TargetPos; 
	
	public Transform pointA;
	public Transform pointB;
	
	Vector3 speedV3;
	Vector3 Gravity;
	
	float dTime;
	public GameObject go;

	//跳跃的持续时间
	public float jumpDuration = 0.2f;
	//弹跳高度
	public float height = 50f;
	//弹跳次数
	public int count = 2;
	
	Vector3 _homePos = Vector3.zero;
	float _a;
	float _b;
	float _curTime;
	Vector3 _tempPos = Vector3.zero;
	bool IsJump;
	float _jumpDuration;
	float _height;
	int _count;
	
	/// <summary>
	/// Keeps the bounce's start values, which each drop uses up.
	/// </summary>
	void Awake()
	{
		_jumpDuration = jumpDuration;
		_height = height;
		_count = count;
	}
	
	
	void OnEnable()
	{
		this.transform.localPosition = Vector3.zero;
		this.transform.localScale = Vector3.one;
		int Yvalue = Random.Range(-65,-75);
		Rotatespeed = Mathf.Abs(Yvalue / 2.0f);
		pointB.localPosition = new Vector3(Random.Range(-100,100),Yvalue,0);
		int Gtemp = Random.Range(-15,-25);
		g = Gtemp / 5.0f;

		pointA.position = this.transform.position;
		// The vertical launch speed solves dy = vy*t + g*t²/2 for vy, so the arc aims at pointB
		// after time seconds. x and z move at constant speed.
		speedV3 = new Vector3((pointB.position.x - pointA.position.x)/time , (pointB.position.y - pointA.position.y)/time - 0.5f*g*time , (pointB.position.z - pointA.position.z)/time);
		Gravity = Vector3.zero;
		dTime = 0;
		IsJump = false;
		_curTime = 0;
		jumpDuration = _jumpDuration;
		height = _height;
		count = _count;
		
		StartCoroutine(ManagerCtrl._instance.DelayFunc(0.6f , () =>
		{
			_homePos = this.transform.localPosition;
			IsJump = true;
			CalculateAAndB();
		}));
		
		StartCoroutine(ManagerCtrl._instance.DelayFunc(Random.Range(1.45f , 1.55f) , () =>
		{
			IsJump = false;

			this.enabled = false;
			
			StartCoroutine(ManagerCtrl._instance.DelayFunc(0.3f , () =>
			{
				GetComponent<FlyToTheTarget>().enabled = true;
			}));
		}));		
	}

	void FixedUpdate()
	{
		Gravity.y = g * (dTime+=Time.fixedDeltaTime);
		
		this.transform.Translate (speedV3 * Time.fixedDeltaTime);
		this.transform.Translate (Gravity * Time.fixedDeltaTime);

		if (IsJump)
		{
			if (_curTime< jumpDuration)
			{
				_curTime +=Time.deltaTime;
				// Height comes from the parabola set by CalculateAAndB. Only y is replaced, so x
				// and z keep drifting from the fall.
				_tempPos = _homePos+(_a*Mathf.Pow(_curTime,2)+_b*_curTime)*Vector3.up;            
				this.transform.localPosition = new Vector3(this.transform.localPosition.x,_tempPos.y,this.transform.localPosition.z);
			}
			// Each later bounce is half as high and 0.7 times as long; each drop starts again from
			// the values kept in Awake.
			if (count > 0 && _curTime >= jumpDuration)
			{
				count -= 1;
				_curTime = 0;
				height = 0.5f * height;
				jumpDuration = 0.7f * jumpDuration;
				CalculateAAndB();
			}			
		}		
	}

	void CalculateAAndB()
	{
		// Gives y = a*t² + b*t, which is zero at t = 0 and at jumpDuration and peaks at height
		// midway. For example, height 50 and duration 0.2 give a = -5000 and b = 1000, so y(0.1) =
		// -50 + 100 = 50.
		_a = (-4*height)/Mathf.Pow(jumpDuration,2);
		_b = _a*-1*jumpDuration;
	}
}
