/*
 * Runs an in-game clock that moves three game seconds per real second and picks the current
 * activity from two text tables. Start loads the "director" schedule rows and the "task" rows and
 * seeds PlayerPrefs defaults. time_init then catches the clock up after time away, and
 * time_update, repeated every 20 seconds once started, applies newly elapsed time. Both use
 * get_task to find the task for the hour and time_action to choose an owned, affordable activity
 * of that task's type, charging its costs and maybe granting a product. The clock and the last
 * real timestamp are kept in PlayerPrefs as game_time and world_time, and results go out through
 * ManagerCtrl._instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class schedule : MonoBehaviour
{
    /// <summary>
    /// Rows of the "director" table, filled once by load_txt; time_action scans them in list order
    /// to build its candidates.
    /// </summary>
    public List<s_t_schedule> m_schedules = new List<s_t_schedule>();
    /// <summary>
    /// The activity chosen last: its m_type lets time_action keep the current activity unchanged,
    /// and now_schedule runs its action only while its m_id is nonzero.
    /// </summary>
    private s_t_schedule m_now_schedule = new s_t_schedule();

    /// <summary>
    /// Seconds in one game day (24 × 3600); game_time wraps the clock past this.
    /// </summary>
    private int m_all_day = 86400;

    private List<s_t_task> m_tasks = new List<s_t_task>();
    private s_t_task m_now_task = new s_t_task();

    /// <summary>
    /// Next slot of m_now_task.m_type that time_action falls back to; callers set it to 1 before
    /// each selection because slot 0 is tried first.
    /// </summary>
    private int m_task_index;

    /// <summary>
    /// Set by OnApplicationPause so that a later resume runs GamePauseInit.
    /// </summary>
    private bool isPause;

    void Start()
    {
        load_txt();

        // Defaults are written only when absent so saved progress survives; a new game starts at 6
        // × 3600 = 21600 game seconds, i.e. 06:00.
        if (!PlayerPrefs.HasKey("world_time")) {
            PlayerPrefs.SetString("world_time",timer.now().ToString());
        }

        if (!PlayerPrefs.HasKey("DaysOfGameOperation")) {
            PlayerPrefs.SetInt("DaysOfGameOperation", 1);
        }

        if (!PlayerPrefs.HasKey("game_time")) {
            PlayerPrefs.SetInt("game_time",6*60*60);
        }

        if (!PlayerPrefs.HasKey("now_task_id")) {
            PlayerPrefs.SetInt("now_task_id", 9999);
        }
    }

    /// <summary>
    /// Start has already seeded game_time, so this goes to time_init and catches the clock up for
    /// the time spent away.
    /// </summary>
    public void OnStart() {
        start_time();
    }

    /// <summary>
    /// Each table row becomes one record, column by column; int.Parse and float.Parse throw on a
    /// malformed cell, while the need columns and the first cost id use TryParse, which leaves 0 on
    /// failure, and get_item_num treats id 0 as an empty slot.
    /// </summary>
    void load_txt() {
        dbc txt = new dbc();
        txt.load_txt("director",0);
        for (int i = 0;i < txt.get_y();i++) {
            s_t_schedule schedule = new s_t_schedule();
            schedule.m_id = int.Parse(txt.get(0, i));
            schedule.m_name = txt.get(1, i);
            schedule.m_icon = txt.get(2, i);
            // Double quotes are stripped from the action name before it is stored.
            schedule.m_action = txt.get(3, i).Replace("\"", string.Empty);
            schedule.m_type = int.Parse(txt.get(4, i));
            schedule.m_start_time = float.Parse(txt.get(5, i));
            schedule.m_end_time = float.Parse(txt.get(6, i));
            int.TryParse(txt.get(7, i), out schedule.m_need_id_0);
            int.TryParse(txt.get(8, i), out schedule.m_need_id_1);
            int.TryParse(txt.get(9, i), out schedule.m_need_id_2);
            int.TryParse(txt.get(10, i), out schedule.m_need_id_3);
            int.TryParse(txt.get(11, i), out schedule.m_cast_id_0);
            schedule.m_cast_num_0 = int.Parse(txt.get(12, i));
            schedule.m_cast_id_1 = int.Parse(txt.get(13, i));
            schedule.m_cast_num_1 = int.Parse(txt.get(14, i));
            schedule.m_cast_id_2 = int.Parse(txt.get(15, i));
            schedule.m_cast_num_2 = int.Parse(txt.get(16, i));
            schedule.m_cast_id_3 = int.Parse(txt.get(17, i));
            schedule.m_cast_num_3 = int.Parse(txt.get(18, i));
            schedule.m_cast_id_4 = int.Parse(txt.get(19, i));
            schedule.m_cast_num_4 = int.Parse(txt.get(20, i));
            schedule.m_cast_id_5 = int.Parse(txt.get(21, i));
            schedule.m_cast_num_5 = int.Parse(txt.get(22, i));
            schedule.m_produce_id = int.Parse(txt.get(23, i));
            schedule.m_produce_probability = int.Parse(txt.get(24, i));
            m_schedules.Add(schedule);
        }

        //任务表
        dbc dbc = new dbc();
        dbc.load_txt("task", 0);
        for (int i = 0;i < dbc.get_y();i++) {
            s_t_task task = new s_t_task();
            task.m_id = int.Parse(dbc.get(0,i));
            task.m_action = dbc.get(1,i);
            task.m_need_action = dbc.get(2,i);
            // The three type columns keep their order: slot 0 is tried first, and slots 1 and 2
            // are the fallbacks time_action walks.
            task.m_type.Add(int.Parse(dbc.get(3,i)));
            task.m_type.Add(int.Parse(dbc.get(4,i)));
            task.m_type.Add(int.Parse(dbc.get(5,i)));
            task.m_start_time = float.Parse(dbc.get(6,i));
            task.m_end_time = float.Parse(dbc.get(7,i));
            m_tasks.Add(task);
        }
    }

    /// <summary>
    /// If game_time is missing the clock is only seeded at 06:00 and no catch-up runs.
    /// </summary>
    void start_time() {
        if (!PlayerPrefs.HasKey("game_time")) {
            PlayerPrefs.SetInt("game_time", 6*60*60);
        } else {
            time_init();
        }
    }

    /// <summary>
    /// Applies elapsed time now and then every 20 real seconds, and finally replays the current
    /// activity's action through now_schedule.
    /// </summary>
    public void StartUpdateTime() {
        time_update();
        InvokeRepeating("time_update", 20f, 20f);
        now_schedule();
    }

    /// <summary>
    /// Scans every task and keeps the last one whose hour window holds time, so later rows win
    /// overlaps and m_now_task keeps its old value when none match. Hours become seconds, e.g.
    /// start 8 and end 12 match 28800 ≤ time &lt; 43200.
    /// </summary>
    void get_task(int time) {
        float hour_seconds = 1*60f*60f;
        float game_time = time;

        for (int i = 0; i < m_tasks.Count; i++) {
            // When the start hour exceeds the end hour only the start bound is tested, so such a
            // task matches any time from its start hour to the end of the day.
            if (m_tasks[i].m_start_time > m_tasks[i].m_end_time) {
                if (game_time >= m_tasks[i].m_start_time *hour_seconds) {
                    m_now_task = m_tasks[i];
                }
            } else {
                if (game_time >= (m_tasks[i].m_start_time) *hour_seconds && game_time < (m_tasks[i].m_end_time)*hour_seconds) {
                    m_now_task = m_tasks[i];
                }
            }
        }

        ManagerCtrl._instance.NowTask(m_now_task);
    }


    /// <summary>
    /// Id 0 marks an empty slot and reports 1, so an empty need slot passes and an empty cost slot
    /// passes when its count is 0 or 1; negative counts from game_player are reported as 0.
    /// </summary>
    int get_item_num(int id) {
        if (id == 0) {
            return 1;
        }

       int num =  game_player._instance.get_item_num(id.ToString());
        if (num<=0) {
            return 0;
        }

        return num;
    }

    /// <summary>
    /// Empty slots (id 0) cost nothing.
    /// </summary>
    void cost_item_num(int id,int num) {
        if (id == 0) {
            return;
        }

        game_player._instance.cost_item(id, num);
    }

    /// <summary>
    /// An empty name does nothing; PlayerPrefs.GetString returns an empty string for a missing key,
    /// so after now_action_name is deleted now_schedule triggers no action.
    /// </summary>
    void action(string name) {
        if (name == string.Empty) {
            return;
        }

        Debug.Log("Player : "+name);

        ManagerCtrl._instance.GameUpdateBehaviour(name, m_now_schedule);
    }

    /// <summary>
    /// Picks an activity of the given type for game time time and returns whether one is in effect.
    /// A row qualifies when its hour window holds the time, every need item is owned and each cost
    /// in slots 0 to 4 is affordable. With no candidates it falls back through the current task's
    /// other types; otherwise it picks one, charges its costs and may grant a product.
    /// </summary>
    bool time_action(int time,int type) {
        float hour_seconds = 1 * 60f * 60f;
        float game_time = time;

        //相同的不要换
        // Checked before the rows are filtered by what is owned, so an activity already paid for
        // is kept even when its last unit was the one paid.
        if (type == m_now_schedule.m_type) {
            return true;
        }

        //1.选出当前时间应该做的事情
        List<s_t_schedule> candidates = new List<s_t_schedule>();
        for (int i = 0; i < m_schedules.Count; i++) {
            if (m_schedules[i].m_type != type) {
                continue;
            }

            // Equal start and end hours allow the row at any time; a start above the end allows it
            // from the start hour on; otherwise both bounds are inclusive, e.g. 8 to 10 accepts
            // 28800 through 36000.
            if (m_schedules[i].m_start_time != m_schedules[i].m_end_time) {
                if (m_schedules[i].m_start_time > m_schedules[i].m_end_time) {
                    if (m_schedules[i].m_start_time * hour_seconds > game_time) {
                        continue;
                    }
                } else if (m_schedules[i].m_start_time * hour_seconds > game_time || m_schedules[i].m_end_time * hour_seconds < game_time) {
                    continue;
                }
            }

            if (get_item_num(m_schedules[i].m_need_id_0) == 0 ||
                get_item_num(m_schedules[i].m_need_id_1) == 0 ||
                get_item_num(m_schedules[i].m_need_id_2) == 0 ||
                get_item_num(m_schedules[i].m_need_id_3) == 0) {
                continue;
            }

            if (get_item_num(m_schedules[i].m_cast_id_0) < m_schedules[i].m_cast_num_0 || 
                get_item_num(m_schedules[i].m_cast_id_1) < m_schedules[i].m_cast_num_1 ||
                get_item_num(m_schedules[i].m_cast_id_2) < m_schedules[i].m_cast_num_2 ||
                get_item_num(m_schedules[i].m_cast_id_3) < m_schedules[i].m_cast_num_3 ||
                get_item_num(m_schedules[i].m_cast_id_4) < m_schedules[i].m_cast_num_4) {
                continue;
            }
            candidates.Add(m_schedules[i]);
        }

        // Each recursive call takes the next type slot: with types {4, 7, 0} and m_task_index 1,
        // failing type 4 leads to 7, and if 7 also fails the 0 in slot 2 ends the chain with
        // false.
        if (candidates.Count == 0) {
            if (m_now_task.m_type.Count > 1) {
                if (m_task_index >= m_now_task.m_type.Count || m_now_task.m_type[m_task_index] == 0) {
                    return false;
                }
                if (time_action(time,m_now_task.m_type[m_task_index++])) {
                    return true;
                }
            }
            return false;
        }

        // For these types ManagerCtrl chooses among the candidates; a returned schedule with a
        // nonzero first cost id is accepted as is, with no cost charged here, and otherwise the
        // random pick below replaces it.
        if (type == 5 || type == 6 || type == 8) {
            m_now_schedule = ManagerCtrl._instance.EnjoyFood(type, candidates);
            if (m_now_schedule.m_cast_id_0 != 0) {
                return true;
            }
        }

        m_now_schedule = candidates[Random.Range(0,candidates.Count)];
        cost_item_num(m_now_schedule.m_cast_id_0, m_now_schedule.m_cast_num_0);
        cost_item_num(m_now_schedule.m_cast_id_1, m_now_schedule.m_cast_num_1);
        cost_item_num(m_now_schedule.m_cast_id_2, m_now_schedule.m_cast_num_2);
        cost_item_num(m_now_schedule.m_cast_id_3, m_now_schedule.m_cast_num_3);
        cost_item_num(m_now_schedule.m_cast_id_4, m_now_schedule.m_cast_num_4);

        // Random.Range(0, 100) yields 0 to 99, so a probability of 30 produces on 30 of the 100
        // values.
        if(Random.Range(0, 100) < m_now_schedule.m_produce_probability)
        {
            PlayerPrefs.SetInt("produce", m_now_schedule.m_produce_id);
            game_player._instance.add_Behavior_num(m_now_schedule.m_produce_id, 1);
        }

        return true;
    }

    /// <summary>
    /// Replays the current activity's action and reports a new collection entry when no collection
    /// key exists for its icon; with no activity (m_id 0) it replays the saved now_action_name and
    /// returns null.
    /// </summary>
    public s_t_schedule now_schedule() {
        if (m_now_schedule.m_id != 0) {
            action(m_now_schedule.m_action);
            if (m_now_schedule.m_icon != string.Empty && m_now_schedule.m_icon != null)
            {
                string key = "collection" + m_now_schedule.m_icon;
                if (!PlayerPrefs.HasKey(key))
                {
                    ManagerCtrl._instance.NewCollection(m_now_schedule.m_icon);
                }
            }

            return m_now_schedule;
        }

        action(PlayerPrefs.GetString("now_action_name"));
        return null;
    }

    /// <summary>
    /// Catches the clock up after a gap: the timer.now() difference divided by 1000 is taken as
    /// real seconds, each worth 3 game seconds. If the stored task is still current and its end
    /// isn't reached, the clock simply jumps ahead; otherwise the gap is replayed in steps of 300
    /// real seconds so tasks and activities are reselected as hours pass, stopping where no
    /// activity fits.
    /// </summary>
    void time_init() {
        int time = (int)((timer.now() - ulong.Parse(PlayerPrefs.GetString("world_time")))/1000);

        // Step size in real seconds; each step moves the clock 300 × 3 = 900 game seconds.
        int game_time_int_capacity = 300;
        ManagerCtrl._instance.LastLoginInterval(time);

        int now_time = PlayerPrefs.GetInt("game_time");
        int befor_time = now_time;

        get_task(now_time);

        int now_task_id = PlayerPrefs.GetInt("now_task_id");

        // Example: game_time 36000, 600 real seconds away, a task ending at hour 12 (43200): 36000
        // + 1800 = 37800 stays below the end, so the clock becomes 37800.
        if (now_task_id == m_now_task.m_id && (now_time+time*3) < m_now_task.m_end_time*60f*60f) {
            PlayerPrefs.SetInt("game_time", now_time + time * 3);
            PlayerPrefs.SetString("world_time", timer.now().ToString());
            ManagerCtrl._instance.LastGameTimeInterval(now_time + time * 3 - befor_time);
            ManagerCtrl._instance.GameUpdateTime(now_time + time*3);

            if (PlayerPrefs.GetInt("now_schedule_type") == 11 && time >= 10*60) {
                Debug.Log("刷新随机动作");
            }

            return;
        }

        // The advance would cross the task's end, so the clock is pinned at the end hour and time
        // keeps the overshoot beyond it, in real seconds, for the steps below.
        if (now_task_id == m_now_task.m_id && (now_time + time * 3) >= m_now_task.m_end_time*60f*60f) {
            int game_advance = time*3;
            // Example: game_time 40000, 2000 real seconds away, end 43200: the advance reaches
            // 46000, so time becomes (46000 − 43200) / 3 = 933 and stepping starts at 43200.
            time = (now_time+game_advance - (int)(m_now_task.m_end_time*60f*60f)) / 3;
            now_time = (int)(m_now_task.m_end_time * 60f * 60f);
        }

        if (time > game_time_int_capacity) {
            // With time 933 this runs three passes of 900 game seconds, leaving 633, 333 and then
            // 33, which the partial step below applies as 99 game seconds.
            while (time > game_time_int_capacity)
            {
                m_task_index = 1;
                now_time = game_time (now_time+(game_time_int_capacity*3));
                time -= game_time_int_capacity;
                get_task(now_time);
                if (time_action(now_time,m_now_task.m_type[0])) {

                    befor_time = now_time;
                }
                else {
                    // When no activity fits, the clock goes back to the current task's start hour,
                    // the saved action and current activity are cleared, and catching up stops.
                    befor_time = (int)(m_now_task.m_start_time*60f*60f);
                    PlayerPrefs.DeleteKey("now_action_name");
                    m_now_schedule = new s_t_schedule();
                    break;
                }
                // Once 300 real seconds or fewer remain, the remainder is applied as a final
                // partial step and the loop ends.
                if (time <= game_time_int_capacity) {

                    m_task_index = 1;
                    now_time = game_time(now_time+(time*3));
                    get_task(now_time);
                    if (time_action(now_time, m_now_task.m_type[0])) {
                        befor_time = now_time;
                    }
                    else {
                        PlayerPrefs.DeleteKey("now_action_name");
                        m_now_schedule = new s_t_schedule();
                        befor_time = (int)(m_now_task.m_start_time*60f*60f);
                    }
                    break;
                }
            }
        } else {
            // A gap of 300 real seconds or less is applied in one step.
            m_task_index = 1;
            now_time = game_time(now_time+(time*3));
            get_task(now_time);
            if (time_action(now_time, m_now_task.m_type[0])) {
                befor_time = now_time;
            } else {
                PlayerPrefs.DeleteKey("now_action_name");
                m_now_schedule = new s_t_schedule();
                befor_time = (int)(m_now_task.m_start_time*60f*60f);
            }
        }

        // LastGameTimeInterval is worked out before game_time is overwritten, so it measures the
        // change from the stored clock; world_time is then reset so the gap isn't counted again.
        ManagerCtrl._instance.GameUpdateTime(befor_time);
        ManagerCtrl._instance.LastGameTimeInterval(befor_time - PlayerPrefs.GetInt("game_time"));

        PlayerPrefs.SetInt("game_time", befor_time);
        PlayerPrefs.SetString("world_time", timer.now().ToString());
    }

    /// <summary>
    /// Wraps once past the end of a day and reports the new day; exactly 86400 isn't wrapped, and
    /// 86000 + 900 = 86900 becomes 500.
    /// </summary>
    int game_time(int time) {
        if (time > m_all_day) {
            ManagerCtrl._instance.GameRuntimeDsy();
            time -= m_all_day;
        }
        return time;
    }

    /// <summary>
    /// Applies the real time since world_time at three game seconds each, stores the clock and
    /// reselects the task. A new activity is chosen only when the stored task id differs from the
    /// current task; if none fits, the clock rewinds to the task's start hour and ManagerCtrl is
    /// given the task's needed action.
    /// </summary>
    void time_update() {
        ulong time = (timer.now() - ulong.Parse(PlayerPrefs.GetString("world_time"))) / 1000;

        int now_time = game_time(PlayerPrefs.GetInt("game_time") + (int)time*3);
        PlayerPrefs.SetInt("game_time", now_time);

        get_task(now_time);

        int now_task_id = PlayerPrefs.GetInt("now_task_id");

        m_task_index = 1;

        if (now_task_id != m_now_task.m_id) {
            if (time_action(now_time, m_now_task.m_type[0])) {
                now_schedule();
            } else {
                PlayerPrefs.DeleteKey("now_action_name");
                ManagerCtrl._instance.GameUpdateTime((int)(m_now_task.m_start_time*60f*60f));
                PlayerPrefs.SetInt("game_time",(int)(m_now_task.m_start_time*60f*60f));
                PlayerPrefs.SetString("world_time",timer.now().ToString());
                ManagerCtrl._instance.PlayerNideDirector(m_now_task.m_need_action);
                return;
            }
        }

        // world_time is reset on every path, so each run counts only the time since the previous
        // one.
        ManagerCtrl._instance.GameUpdateTime(now_time);
        PlayerPrefs.SetString("world_time", timer.now().ToString());
    }

    /// <summary>
    /// isPause is set by each call that doesn't take the resume path, so GamePauseInit runs only
    /// after an earlier call has set it.
    /// </summary>
    void OnApplicationPause(bool pause) {
        //进入游戏
        if (!pause&&isPause) {
            GamePauseInit();
        }
        //离开游戏
        else {
            isPause = true;
        }
    }

    /// <summary>
    /// Retries every second until the TrainMainPage GUI is active, then catches up with time_init
    /// and applies the rest with time_update.
    /// </summary>
    void GamePauseInit() {
        if (TrainMainPage._instance.m_gui.activeInHierarchy) {
            time_init();
            time_update();
        }
        else {
             Invoke("GamePauseInit", 1);
        }
    }

    /// <summary>
    /// Same sequence as StartUpdateTime: update now, repeat every 20 seconds, replay the current
    /// action.
    /// </summary>
    public void StartTimeUpdate()
    {
        time_update();
        InvokeRepeating("time_update", 20f, 20f);
        now_schedule();
    }

    /// <summary>
    /// CancelInvoke stops the repeating time_update and any pending GamePauseInit retry on this
    /// component.
    /// </summary>
    public void StopTimeUpdate()
    {
        CancelInvoke();
    }
}
