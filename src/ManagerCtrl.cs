/*
 * Central game-flow controller, reached through a static singleton. GameOrder picks the start path
 * from PlayerPrefs: beginner guide, opening scene, pending gift, or normal play. The other public
 * methods react to time and behaviour changes by posting "play_director" and other messages to
 * cmessage_center, resetting and redressing the girl's outfit, and saving progress in PlayerPrefs.
 * Most of this work is deferred through DelayFunc coroutines. IsGameNormalRuntime is set by
 * StartGame, GameUpdateBehaviour and tempNext, and PlayerNideDirector clears it; that method only
 * plays its scene while the flag is set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ManagerCtrl : MonoBehaviour
{
	public static ManagerCtrl _instance;

	public static bool IsGameNormalRuntime; 
	
	public schedule    								m_schedule; 

	const int TimeDay = 13; 
	const int TimeYear = 2018; 
	const int TimeMonth = 8; 
	DateTime m_time;
	
	public int time ;
	public ulong world_time; 

	/// <summary>
	/// Position in m_schedule.m_schedules used by tempNext, which advances it by one per call.
	/// </summary>
	int index;
	bool isClearingPage = false;

	public s_t_task m_now_task = new s_t_task(); 

	/// <summary>
	/// Adds day days to the fixed base date built in Awake, so day 0 returns the base date itself.
	/// </summary>
	public System.DateTime GetGameDate(int day)
	{
		return m_time.AddDays(day);
	}
	
	void Awake()
	{
		// Keeps the first instance. Unlike GiftManagerPage, a later copy is not destroyed; it only
		// leaves _instance unchanged.
		if(_instance == null)
		{	
			_instance = this;
		}

		m_time      = new DateTime(TimeYear,TimeMonth,TimeDay);
	}

	public void GameOrder()
	{
		// The schedule is started before any branch, so it runs even when the guide or opening
		// path returns early.
		m_schedule.OnStart();

		// The gates run in order. With no "NewTrainGameInitValue" key, the beginner guide plays.
		// With value 1 and "game_time" at least 25200, the opening plays and the value moves to 2.
		// Value 1 below 25200 falls through to the pending-gift check. StartGame runs only when
		// nothing before it returned.
		if(!PlayerPrefs.HasKey("NewTrainGameInitValue"))
		{
			s_message message = new s_message();
			message.m_type  = "play_director";
			message.m_string.Add("NewBieGuide");
			message.m_string.Add("New_BieGuide");
			cmessage_center._instance.add_message(message);
			
			return;
		}
		else  if(PlayerPrefs.GetInt("NewTrainGameInitValue") == 1)
		{
			int currentTime = PlayerPrefs.GetInt("game_time");
			if(currentTime >= 25200)
			{
				s_message message = new s_message();
			message.m_type  = "play_director";
			message.m_string.Add("game");
			message.m_string.Add("kaichang");
			cmessage_center._instance.add_message(message);

			PlayerPrefs.SetInt("NewTrainGameInitValue",2);


			return;
			}
		}
		
		if(NewGifts())
		{
			return; 
		}		
		
		_instance.StartGame();

	}

	void ShowNewTrainPlan2()
	{
		// Polls every 2 seconds until the main page GUI is active (or no other GUI is open) and
		// isHideOrShow is set. It then shows the GUI, plays the opening and stores 2, after which
		// the "== 1" gates elsewhere stop matching.
		if(TrainMainPage._instance.m_gui.activeInHierarchy ||TrainMainPage._instance.m_OpenGui == null )
		{
			if(TrainMainPage._instance.isHideOrShow)
			{
				TrainMainPage._instance.m_gui.SetActive(true);

				s_message message  = new s_message();
				message.m_type  = "play_director";
				message.m_string.Add("game");
				message.m_string.Add("kaichang");
				cmessage_center._instance.add_message(message);
				PlayerPrefs.SetInt("NewTrainGameInitValue",2);

			}
			else
			{
				Invoke("ShowNewTrainPlan2",2f);
			}
		}
		else
		{
			Invoke("ShowNewTrainPlan2",2f);
		}
	}
	/// <summary>
	/// Returns true when a "produce" item is pending, so GameOrder skips StartGame. The gift scene's
	/// StartGiftSharePage grants the item and deletes the key.
	/// </summary>
	public bool NewGifts()
	{
		if(PlayerPrefs.HasKey("produce"))
		{
			director._instance.play_director("game,songli");
			
			return true;	
		}

		return false;
	}	

	public void StartGiftsBehavior()
	{
				
		StartCoroutine(DelayFunc(0.9f,()=>
		{
			director._instance.remove_TempObject();				
		}));

		StartCoroutine(DelayFunc(1.7f,()=>
		{
			director._instance.get_unit("girl01").GetComponent<unit>().change_part("body00",0);
			director._instance.get_unit("girl01").GetComponent<unit>().change_part("ACC00",0);

			DressUpBehavior._instance.ChangeDress();	
		}));


		// The schedule clock and the behaviour ticks are held for the whole gift flow;
		// EndGiftsBehavior releases them. BehaviorManager posts the gift scene.
		StopTimeUpdate();

		BehaviorManager._instance.StartGiftsBehavior();
	}

	public void EndGiftsBehavior()
	{		
		// Restarts the schedule clock through StartUpdateTime, as StartGame does.
		m_schedule.StartUpdateTime();

		// BehaviorManager opens the main view a second later.
		BehaviorManager._instance.EndGiftsBehavior();
	}

	public void StartGame()
	{
		// Marks normal play so that the next PlayerNideDirector call plays its scene. The main
		// view opens one second later.
		IsGameNormalRuntime = true;		
		m_schedule.StartUpdateTime();

		StartCoroutine(DelayFunc(1f,()=>
		{		
			main_gui._instance.OpenMainVive();	
		}));
	}

	public void StartTimeUpdate()
	{		
		// Unlike StartGame, this calls the schedule's StartTimeUpdate and leaves
		// IsGameNormalRuntime unchanged.
		m_schedule.StartTimeUpdate();

		StartCoroutine(DelayFunc(1f,()=>
		{		
			main_gui._instance.OpenMainVive();	
		}));

	}
	
	public void StopTimeUpdate()
	{		
		// Besides holding the clock, this removes the director's temporary objects 0.9 seconds
		// later.
		m_schedule.StopTimeUpdate();

		StartCoroutine(DelayFunc(0.9f,()=>
		{
			director._instance.remove_TempObject();	
		}));
	}

	public void NewCollection(string type)
	{
		List<s_t_value> albumList = game_data._instance.get_t_Album();
		for(int i = 0; i < albumList.Count; i++)
		{
			// Shows only the first album entry whose key equals type. A null or empty type matches
			// nothing.
			if (albumList[i].key == type && albumList[i].key != null && albumList[i].key != string.Empty)
			{
				ShowAlbumMessage(albumList[i]);
				break;
			}
		}
	}

	public void ShowAlbumMessage(s_t_value album)
	{		
		StartCoroutine(DelayFunc(2f,()=>
		{
			// Retries every 2 seconds, with no limit, until the album share page returns true for
			// this album.
			if(!HoldingPageManager._instance.m_albumShaer.ShowAlbumMessage(album))
			{
				ShowAlbumMessage(album);
			}
		}));
	}


	

	public void GameUpdateTime(int time)
	{
		TrainMainPage._instance.updateShowTime(time);
		WishFood._instance.ShowWishFood(time);
	}

	public void LastLoginInterval(int time)
	{
	Debug.Log("上次登录间隔 : " + time);
		StartCoroutine (DelayFunc (0.5f, () => {
			RandomReward_gui._instance.InitGameRewardDia(time);
		}));
	}

	public void NowTask(s_t_task task)
	{
		m_now_task = task;
	}

	public void LastGameTimeInterval(int time)
	{
		// A negative interval is shifted up by 86400, so -3600 becomes 82800 and the reward gets a
		// third of it, 27600. Both branches pass time/3 (integer division) to InitGameRewardGood
		// after 0.5 seconds.
		if(time < 0)
		{
			time += 86400;

			StartCoroutine (DelayFunc (0.5f, () => {
				RandomReward_gui._instance.InitGameRewardGood(( time )/3);
			}));
		}
		else
		{
			StartCoroutine (DelayFunc (0.5f, () => {
				RandomReward_gui._instance.InitGameRewardGood(( time )/3);
			}));
		
		}
		Debug.Log("上次游戏内时间间隔 : " + time);
	}

	public void GameRuntimeDsy()
	{
		// Counts days in "DaysOfGameOperation", storing 1 on the first call. It also deletes the
		// gift flag and super reward count, so GiftManagerPage's show_giftui check lets the gift
		// screen open again.
		if(PlayerPrefs.HasKey("DaysOfGameOperation"))
		{
			PlayerPrefs.SetInt("DaysOfGameOperation",PlayerPrefs.GetInt("DaysOfGameOperation")+1);
		}else
		{
			PlayerPrefs.SetInt("DaysOfGameOperation",1);
		}

		PlayerPrefs.DeleteKey("IsThereTodayGift");
		PlayerPrefs.DeleteKey("SuperRewardNum");


		Debug.Log("游戏内到达新的一天");
		DressUpBehavior._instance.DressUp();
	}

	public s_t_schedule EnjoyFood (int type,List<s_t_schedule> _schedules)
	{
		// A fresh schedule with m_cast_id_0 = 0 is the no-match result, returned when the wish key
		// is missing or no schedule uses the wished item.
		s_t_schedule _result = new s_t_schedule ();	
		_result.m_cast_id_0 = 0;
		// Types 5 and 6 read "WishFoodID" and every other type reads "WishWaterID". In both cases
		// the last schedule whose m_cast_id_0 equals the id wins. A match consumes one of that
		// item, deletes the key and adds a super reward.
		if(type == 5 || type ==6)
		{
			if(PlayerPrefs.HasKey("WishFoodID"))
				{
					int _id = PlayerPrefs.GetInt("WishFoodID");

					for(int i = 0; i< _schedules.Count; i++)
					{
						if(_schedules[i].m_cast_id_0 == _id)
						{
							_result = _schedules[i];
						}
					}

					if(_result.m_cast_id_0 != 0)
					{
						Debug.Log("满意食品");
						game_player._instance.cost_item(_id,1);	
						PlayerPrefs.DeleteKey("WishFoodID");
						RandomReward_gui._instance.AddSuperReward();
					}
				}
		}else
		{
			if(PlayerPrefs.HasKey("WishWaterID"))
				{
					int _id = PlayerPrefs.GetInt("WishWaterID");

					for(int i = 0; i< _schedules.Count; i++)
					{
						if(_schedules[i].m_cast_id_0 == _id)
						{
							_result = _schedules[i];
						}
					}

					if(_result.m_cast_id_0 != 0)
					{
						Debug.Log("满意水");
						game_player._instance.cost_item(_id,1);	
						PlayerPrefs.DeleteKey("WishWaterID");
						RandomReward_gui._instance.AddSuperReward();
					}
				}
		}
		
		return _result ;
	}
	
	public void GameUpdateBehaviour(string name , s_t_schedule m_s_t_schedule)
	{		

		StartCoroutine(DelayFunc(1f,()=>
		{
			director._instance.get_unit("girl01").GetComponent<unit>().change_part("body00",0);
			director._instance.get_unit("girl01").GetComponent<unit>().change_part("ACC00",0);	

			StartCoroutine(DelayFunc(0.8f,()=>
			{
				// m_now_task is read when this inner delay fires, 1.8 seconds after the call, so a
				// NowTask call in between changes the outfit type used.
				DressUpBehavior._instance.Change(m_now_task.m_type[0]);	
			}));
		}));

		IsGameNormalRuntime = true;		
		TrainMainPage._instance.HideHelpGUI();

		// Same opening gate as GameOrder. While the value is 1 and "game_time" has reached 25200,
		// the clock stops and ShowNewTrainPlan2 replaces this behaviour.
		if(PlayerPrefs.GetInt("NewTrainGameInitValue") == 1)
		{
			int currentTime = PlayerPrefs.GetInt("game_time");
			if(currentTime >= 25200)
			{
				StopTimeUpdate();
				ShowNewTrainPlan2();
				return;
			}
		}
		
		StartCoroutine(DelayFunc(1f,()=>
		{
			s_message message = new s_message();
			message.m_type  = "Reset_Dress";
			cmessage_center._instance.add_message(message);
		}));

		// name must look like "scene,entry". With no comma nothing plays, and the now_action_name,
		// now_task_id and now_schedule_type keys keep their old values. now_schedule_type is
		// written only for a nonzero m_type.
		string[] list = name.Split(',');                                                                                                                                                                                    
		if(list.Length > 1)
		{
			s_message message  = new s_message();
			message.m_type  = "play_director";
			message.m_string.Add(list[0]);
			message.m_string.Add(list[1]);
			cmessage_center._instance.add_message(message);

			StartCoroutine(DelayFunc(1f,()=>
			{
			director._instance.remove_TempObject();					
			}));

			PlayerPrefs.SetString("now_action_name",name);
			PlayerPrefs.SetInt("now_task_id",m_now_task.m_id);

			if(m_s_t_schedule.m_type != 0)
			{
				Debug.Log ("Set Schedule Type : " + m_s_t_schedule.m_type);
				PlayerPrefs.SetInt("now_schedule_type",m_s_t_schedule.m_type);
			}
		}

		// 隐藏物品
		if(m_s_t_schedule.m_need_id_0 != 0)
		{
			s_message message  = new s_message();
			message.m_type  = "Hide_Scene_Object";
			message.m_string.Add(m_s_t_schedule.m_need_id_0);
			cmessage_center._instance.add_message(message);
		}
	}

	public void PlayerNideDirector(string dir)
	{	
		TrainMainPage._instance.ShowHelpGUI();

		if(PlayerPrefs.GetInt("NewTrainGameInitValue") == 1)
		{
			int currentTime = PlayerPrefs.GetInt("game_time");
			if(currentTime >= 25200)
			{
				ShowNewTrainPlan2();
				StopTimeUpdate();
				return;
			}
		}
		
		// Plays only after normal play was marked. The flag is cleared at the end either way, so
		// each mark allows one scene.
		if(IsGameNormalRuntime)
		{
			StartCoroutine(DelayFunc(1.8f,()=>
			{
				director._instance.get_unit("girl01").GetComponent<unit>().change_part("body00",0);
				director._instance.get_unit("girl01").GetComponent<unit>().change_part("ACC00",0);

				DressUpBehavior._instance.ChangeDress();
			}));
			
			List<s_t_StartBehavior> _All_StartBehavior = game_data._instance.get_StartBehaviorList();
			int currentGood = TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling);
			// The level starts at 1 and rises by one for each tag-1 start behaviour whose
			// needValue the good-feeling value reaches, capped at 5. For example, dir "eat" with
			// three thresholds met plays "eat04".
			int _index = 1;
			foreach (s_t_StartBehavior strtBehavior in _All_StartBehavior)
			{
				if(strtBehavior.tag == 1)
				{
					if(currentGood >= strtBehavior.needValue)
					{
						_index ++;
					}
				}
			}
			if(_index > 5)
			{
				_index = 5;
			}

			s_message message  = new s_message();
			message.m_type  = "play_director";
			message.m_string.Add("game");
			message.m_string.Add(dir + "0" + _index.ToString());
			cmessage_center._instance.add_message(message);
			StartCoroutine(DelayFunc(1f,()=>
			{
				director._instance.remove_TempObject();					
			}));

			// Uses the first entry of m_now_task.m_type, so NowTask must have set a task with at
			// least one type.
			PlayerPrefs.SetInt("now_schedule_type",m_now_task.m_type[0]);
				Debug.Log ("Set Schedule Type : " + m_now_task.m_type[0]);
			
				
			Debug.Log ("播放需求脚本");
		}
		
		IsGameNormalRuntime = false;
	}
	
	// 延时函数
	public IEnumerator DelayFunc(float time , UnityEngine.Events.UnityAction function)
	{
		// Waits the given seconds, then calls function unless it is null. The coroutine belongs to
		// whichever MonoBehaviour passes it to StartCoroutine, as ItemDrop does with its own.
		yield return new WaitForSeconds(time);
		if(function != null)
		{
			function();
		}
	}
	
	public void tempNext()
	{	
		// Manual step that stops the clock and plays m_schedules[index] as GameUpdateBehaviour
		// would, but without the opening gate or PlayerPrefs writes, then moves to the next entry.
		// Its outfit type comes from the schedule itself, not m_now_task.
		StopTimeUpdate();
		
		s_t_schedule m_s_t_schedule = m_schedule.m_schedules[index];
	
		
		//随机剧情预先Dress模块 
		StartCoroutine(DelayFunc(1f,()=>
		{
			director._instance.get_unit("girl01").GetComponent<unit>().change_part("body00",0);
			director._instance.get_unit("girl01").GetComponent<unit>().change_part("ACC00",0);	
		
			StartCoroutine(DelayFunc(0.8f,()=>
			{
				DressUpBehavior._instance.Change(m_s_t_schedule.m_type);	
			}));
		}));
			
			IsGameNormalRuntime = true;		



		TrainMainPage._instance.HideHelpGUI();
		
		StartCoroutine(DelayFunc(1f,()=>
		{
			s_message message = new s_message();
			message.m_type  = "Reset_Dress";
			cmessage_center._instance.add_message(message);
	
		}));
			
			string[] list = m_s_t_schedule.m_action.Split(',');
			if(list.Length > 1)
			{
				s_message message  = new s_message();
				message.m_type  = "play_director";
				message.m_string.Add(list[0]);
				message.m_string.Add(list[1]);
				cmessage_center._instance.add_message(message);

				StartCoroutine(DelayFunc(1f,()=>
						{
							director._instance.remove_TempObject();					
						}));
			}

			// 隐藏物品
			if(m_s_t_schedule.m_need_id_0 != 0)
			{
				s_message message  = new s_message();
				message.m_type  = "Hide_Scene_Object";
				message.m_string.Add(m_s_t_schedule.m_need_id_0);
				cmessage_center._instance.add_message(message);
			}
			
			index ++;
	}

	public void tempRun()
	{
		// Resumes the clock through the schedule's StartTimeUpdate and reopens the main view a
		// second later.
		StartTimeUpdate();
	}
	
	
	int get_item_num(int id)
	{
		// Id 0 marks an unused slot and counts as one in stock, so it never fails a check.
		// Negative counts read as 0.
		if (id == 0)
			return 1;
		int num = game_player._instance.get_item_num(id.ToString());
		return num <=0 ? 0 :num; 
	}
	
	void cost_item_num(int id , int num)
	{
		// Id 0 is an unused slot and consumes nothing.
		if (id == 0)
			return;
		game_player._instance.cost_item(id,num);
	}
	
	bool time_action(s_t_schedule m_schedule)
	{
		// Every used need slot must hold at least one item, and every used cast slot at least its
		// m_cast_num. Nothing is consumed here.
		if(get_item_num(m_schedule.m_need_id_0) == 0
		   ||get_item_num(m_schedule.m_need_id_1) == 0
		   ||get_item_num(m_schedule.m_need_id_2) == 0
		   ||get_item_num(m_schedule.m_need_id_3) == 0 )
		{
			Debug.Log("缺少需求物品" + m_schedule.m_need_id_0);
			Debug.Log("缺少需求物品" + m_schedule.m_need_id_1);
			Debug.Log("缺少需求物品" + m_schedule.m_need_id_2);
			Debug.Log("缺少需求物品" + m_schedule.m_need_id_3);
			return false;
		}
		
		if(get_item_num(m_schedule.m_cast_id_0) < m_schedule.m_cast_num_0
		   ||get_item_num(m_schedule.m_cast_id_1) < m_schedule.m_cast_num_1
		   ||get_item_num(m_schedule.m_cast_id_2) < m_schedule.m_cast_num_2
		   ||get_item_num(m_schedule.m_cast_id_3) < m_schedule.m_cast_num_3
		   ||get_item_num(m_schedule.m_cast_id_4) < m_schedule.m_cast_num_4)
		{
			Debug.Log( "缺少消耗物品" + m_schedule.m_cast_id_0);
			Debug.Log( "缺少消耗物品" + m_schedule.m_cast_id_1);
			Debug.Log( "缺少消耗物品" + m_schedule.m_cast_id_2);
			Debug.Log( "缺少消耗物品" + m_schedule.m_cast_id_3);
			Debug.Log( "缺少消耗物品" + m_schedule.m_cast_id_4);
			return false;
		}
		
		return true;
	}	
}
