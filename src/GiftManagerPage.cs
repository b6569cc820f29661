/*
 * Drives the daily gift screen. Opening it hides an optional calling object and starts
 * ManagerCtrl's gift behaviour, and closing it reverses both. Selection, shop opening and recharge
 * arrive as messages from cmessage_center, which the component joins in Start and leaves in
 * OnDestroy. A paid gift starts the "Gift_CoolDown" timer, plays the gift's director pair and sets
 * "IsThereTodayGift". That key makes show_giftui close the screen at once until
 * ManagerCtrl.GameRuntimeDsy deletes it.
 */
using UnityEngine;

public class GiftManagerPage : MonoBehaviour,IMessage
{		
	public GiftsGui m_GiftsGUI;
	GameObject m_callTarget;

	public static GiftManagerPage _instance;
		
	float m_speakBack = 30f;
	void Awake()
	{
		// Keeps the first instance; any later copy destroys its own GameObject.
		if(_instance == null)
		{				
			_instance = this;
		}else if(_instance != this)
		{
			Destroy(gameObject);
		}
	}
			
		void Start ()
		{
			cmessage_center._instance.add_handle(this);
		}
		
		void OnDestroy()
		{
			cmessage_center._instance.remove_handle(this);
		}	

		sBoothTypes getBoothTarget(string name,int type , int exType = 0 )
		{
			return new sBoothTypes(){sName = name,iType = type , iExType = exType};
		}
		
		/// <summary>
		/// The returned GUI object is not activated here. The caller is remembered so that
		/// CloseGiftGUI can show it again.
		/// </summary>
		public GameObject OpenGiftsGUI(GameObject CallTarget = null)
		{
			if(CallTarget != null)
			{
				m_callTarget = CallTarget;
				m_callTarget.SetActive(false);
			}
			else
			{
				m_callTarget = null;
			}      

				ManagerCtrl._instance.StartGiftsBehavior();
			
			return m_GiftsGUI.gameObject;
		}

		public void CloseGiftGUI()
		{
			m_GiftsGUI.gameObject.SetActive(false);
			if(m_callTarget != null)
			{
				m_callTarget.SetActive(true);
			}
			TrainMainPage._instance.UpdateDia();
				ManagerCtrl._instance.EndGiftsBehavior();
		}
		
		
		
		public void EnterGiftRoom()
		{
			director._instance.get_unit("girl01").GetComponent<face>().girlBroadcast("sound/tarot/welcome");

			s_message message = new s_message();
			message.m_type = "play_director";
			message.m_string.Add("Start_fortunetelling");
			message.m_string.Add("fortunetelling_sit");
			cmessage_center._instance.add_message(message);

			// The speak limit is saved before it is set to 5, so LeaveGiftRoom can restore it.
			// Without an earlier EnterGiftRoom call, LeaveGiftRoom restores the field's initial
			// 30.
			m_speakBack = director._instance.get_unit("girl01").GetComponent<face>().m_max_speak;			
			director._instance.get_unit("girl01").GetComponent<face>().m_max_speak = 5f;
		}
		
		public void LeaveGiftRoom()
		{
			CharacterCameraCtrl._instance.resetCam();

			director._instance.girl01PlayStandby();
			director._instance.get_unit("girl01").GetComponent<face>().m_max_speak = m_speakBack;
			MaskManager._instance.maskOut();
		}


	void IMessage.message(s_message message)
	{
		if(message.m_type == "gift_selected")
		{
			m_GiftsGUI.gameObject.SetActive(false);
			
		
			// 进行物品刷新 消耗等。。。
			
			if(message.m_ints.Count > 0)
			{
				s_t_item temp = game_data._instance.get_t_item((int)message.m_ints[0]);
				
				if( game_player._instance.cost_dia(temp.dia_cost,"giftui_show_recharge_gui",  "show_giftui"))
				{
					Debug.Log("2222");

						s_message message2 = new s_message();
						message2.m_type = "play_director";					
						Debug.Log(temp.value_0);
					string[] _str = temp.value_0.Split(',');
					// value_0 must split into exactly two comma parts, which become the director's
					// two arguments. Otherwise nothing plays and no cooldown or flag is set.
					if(_str.Length != 2)
					{
						return ;
					}
						message2.m_string.Add(_str[0]);
						message2.m_string.Add(_str[1]);

						timer.AddGameCoolDown("Gift_CoolDown",480);
					
						cmessage_center._instance.add_message(message2);

						RandomReward_gui._instance.AddSuperReward();
						PlayerPrefs.SetInt("IsThereTodayGift",1);

				}		
			
			}
			
		}else if (message.m_type == "show_giftui")
		{
			if(PlayerPrefs.HasKey("IsThereTodayGift"))
			{
				CloseGiftGUI();
				return ;	
			}
			
			
			StartCoroutine(m_GiftsGUI.open_shop(23,0));
		}else if(message.m_type == "giftui_show_recharge_gui")
		{
			ShopManager._instance.openRechargeGUI(m_GiftsGUI.gameObject);
		}
	}
	
	void IMessage.net_message(s_net_message message)
	{
		
	}
	
	int addGoogFeeling(string value)
	{
		string[] _list = value.Split('/');

		if(_list.Length >=2)
		{
			// For example, "3/8" gives 3 to 7, since Unity's integer Random.Range excludes the
			// maximum, and "5" gives 5.
			return Random.Range(int.Parse(_list[0]),int.Parse(_list[1]));	
		}else
		{
			return int.Parse(_list[0]);
		}
	}

}
