/*
 * Keeps the game's shared values in one static table of G_Data slots indexed by G_DataType; each
 * slot holds an int, a float, a string and an optional list of indexed child slots. Initialize
 * must run once before the table is touched, since it builds the table and registers the change
 * events. StartGame or Reset then clears the per-run range, while ResetInGame clears a narrower
 * range and announces the level start. Each numeric setVal or addVal writes the slot, dispatches
 * the event registered for that type if there is one, and lets a game score or distance raise its
 * stored best. Item costs, conversions between equipment ids and indexes, and prop bonus sums are
 * built on the same table.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 每局游戏开始时，必须调用 StartGame()函数
/// </summary>
public class GameDataManager
{
    /// <summary>
    /// 每次游戏开始后，在enent中监听会用到的属性的值的改变
    /// </summary>
    static Dictionary<G_DataType, GameEvent> events = new Dictionary<G_DataType, GameEvent>();
    /// <summary>
    /// Holds the accumulated cost per item id for the current run; addCostItem fills it and both
    /// Reset and ResetInGame empty it.
    /// </summary>
    static Dictionary<int, Item> costItems = new Dictionary<int, Item>();

    /// <summary>
    /// registerEvt sets one bit here for each registered type, at the position given by its
    /// distance from G_DataType.Start. setVal and addVal consult the events dictionary, not these
    /// bits, to decide whether to dispatch.
    /// </summary>
    static long eventFlags = 0;

    // 将所有的监听事件都重写一个新对象，尽量避免生成多个

    static G_ConsumeEvent mConsumeEVT = new G_ConsumeEvent(0);
    /// <summary>
    /// Each event object is created once and passed to the dispatcher on every change of its type,
    /// so listeners receive the same instance each time rather than a new one.
    /// </summary>
    static G_GameStatusEvent mGameStatusEvt = new G_GameStatusEvent();
    static G_HealthEvent mHealthEvt = new G_HealthEvent();
    static G_CollectionCoinEvent mCollectionCoinEvt = new G_CollectionCoinEvent();
    static G_KillNpcEvent mKillNpcEvent = new G_KillNpcEvent();
    static G_TaskProgressChangeEvent mTaskProgressEvent = new G_TaskProgressChangeEvent();
    static G_TimeRemainChangeEvent mTimeRemainChangeEvent = new G_TimeRemainChangeEvent();
    /// <summary>
    /// ResetInGame replaces the -999 passed here with the current level id before each dispatch.
    /// </summary>
    static G_StartGameEvent mStartGameEvent = new G_StartGameEvent(-999);

    const string FileName = "g_gamedata";
    /// <summary>
    /// Stays null until Initialize runs. Every accessor indexes mData.data directly, so calling one
    /// of them first throws a NullReferenceException.
    /// </summary>
    static G_DataInfo mData = null;

    public static void Initialize()
    {
        // The null check means a second call does nothing. This matters because registerEvt uses
        // Dictionary.Add, which would throw on keys that are already present.
        if (mData == null)
        {
            // Events are registered before the first setVal so that the writes below already
            // dispatch. loadConfig must come before any setVal, because setVal writes into mData.
            registerEvt();
            loadConfig();
            int actId = getActivityId();
            setVal(G_DataType.Activity_ID, actId);

            List<G_DataType> datas = new List<G_DataType>();
            datas.Add(G_DataType.Weapon_Id);
            datas.Add(G_DataType.Pet_ID);
            datas.Add(G_DataType.Rider_ID);
            datas.Add(G_DataType.Snow_Board_Index);
            int len = datas.Count;
            for (int i = 0; i < len; i++)
            {
                // -1 marks that nothing is equipped; the getCurrent* helpers return -1 for
                // negative rider, snowboard and pet ids.
                setVal(datas[i], -1);
            }
            // setVal saves Game_Level through PlayerUtils, so this call also overwrites the stored
            // last level with -9999.
            setVal(G_DataType.Game_Level, -9999);
            // The flag is stored in the extra slot at index G_DataType.Count, which lies outside
            // the range that Reset clears.
            CurrentGaming = false;
        }
    }

    


    /// <summary>
    /// Picks the activity from the local calendar date only and ignores the time of day. October 31
    /// through November 6 give Activity_Wanshengji, December 19 through 31 give Activity_Christmas,
    /// and every other day gives Normal. For example, November 7 fails the day &lt;= 6 test and
    /// stays Normal.
    /// </summary>
    public static int getActivityId()
    {
        int id = ActivityIdD.Normal;
        int month = DateTime.Now.Month;
        int day = DateTime.Now.Day;
        switch (month)
        {
            case 10:
                {
                    if (day >= 31)
                    {
                        // 10月31号 晚上 23:59 , 11月6号 00:00
                        id = ActivityIdD.Activity_Wanshengji;
                    }
                }
                break;
            case 11:
                {
                    if (day <= 6)
                    {
                        id = ActivityIdD.Activity_Wanshengji;
                    }
                }
                break;
            case 12:
                {
                    if (day >= 19 && day <= 31)
                    {
                        id = ActivityIdD.Activity_Christmas;
                    }
                }
                break;
            default:
                break;
        }
        return id;
    }


    static bool hasEvent(G_DataType type)
    {
        return events.ContainsKey(type);
    }

    /// <summary>
    /// 开始游戏时，将相关数据配置好
    /// </summary>
    public static void StartGame(int roleId, int weaponId, int levelId, int maxHealth)
    {
        // Reset must run first. It clears slots 35 through 149, which include Role_Id, Weapon_Id,
        // Game_Level and both health slots, so any value set before it would be wiped.
        Reset();

        setVal(G_DataType.Role_Id, roleId);
        setVal(G_DataType.Weapon_Id, weaponId);
        setVal(G_DataType.Game_Level, levelId);
        setVal(G_DataType.Health_Max, maxHealth);
        // Health starts equal to Health_Max. Health is registered in registerEvt, so this write
        // dispatches mHealthEvt.
        setVal(G_DataType.Health, maxHealth);

    }

    public static void Reset()
    {
        // The upper bound is inclusive, so Var_End (149) is cleared. The CurrentGaming flag at
        // Count (150) and every constant slot below Var_Start survive. Resetting a slot also
        // resets its indexed children but keeps how many there are.
        for (G_DataType type = G_DataType.Var_Start; type <= G_DataType.Var_End; type++)
        {
            mData.data[(int)type].Reset();
        }
        costItems.Clear();
        DynamicData.Clear();
    }

    private static void loadConfig()
    {
        // Allocates one entry more than Count so that index Count itself is valid, because
        // CurrentGaming stores its flag there. With Count at 150 this gives 151 slots, indices 0
        // to 150.
        const int count = (int)G_DataType.Count + 1;
        mData = new G_DataInfo();
        mData.data = new G_Data[count];
        for (int i = 0; i < count; i++)
        {
            mData.data[i] = new G_Data();
        }
    }

    #region set , add functions for int & float
    /// <summary>
    /// 设置数据存储的类别
    /// </summary>
    /// <param name="type">类别.</param>
    /// <param name="val">取值</param>
    public static void setVal(G_DataType type, int val)
    {
        // Only the int part is written; the slot's float and string keep their values. getValf on
        // the same type does not see this value unless tryParse is used on an Int-typed slot.
        mData.data[(int)type].setVal(val);

        if (hasEvent(type))
        {
            // The dispatch comes after the write, so a listener that reads the value back gets the
            // new one. It fires even when the value did not change.
            GameEventDispatcher.dispatcherEvent(null, events[type]);
        }

        // Only this int overload persists the level; the float overload does not.
        if (type == G_DataType.Game_Level)
        {
            //在这个文件中，取得当前游戏最后选择的关卡
            PlayerUtils.Save("last_game_level__", val);
        }

        // Derived bests: a Score_Game above Score_Highest is copied into it, and a Var_Start value
        // (Distance_Game) above Start (Distance_Highest, slot 0) is copied into that. For example,
        // with Distance_Highest at 80, setVal(Distance_Game, 120) raises it to 120, while 70
        // leaves it at 80.
        switch (type)
        {
            case G_DataType.Score_Game:
                int oldHSVal = getVali(G_DataType.Score_Highest);
                int curVAl = getVali(G_DataType.Score_Game);
                if (oldHSVal < curVAl)
                {
                    // The recursive call runs the same path for Score_Highest. That type has no
                    // registered event and falls to the default case, so the recursion stops after
                    // one level.
                    setVal(G_DataType.Score_Highest, curVAl);
                }
                break;
            case G_DataType.Var_Start:
                int m = getVali(G_DataType.Start);
                int n = getVali(G_DataType.Var_Start);
                if (m < n)
                {
                    setVal(G_DataType.Start, n);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Works like the int setVal but adds to the stored value, so the best-value check compares the
    /// running total. Unlike setVal, it does not save Game_Level.
    /// </summary>
    public static void addVal(G_DataType type, int val)
    {
        mData.data[(int)type].addVal(val);

        if (hasEvent(type))
        {
            GameEventDispatcher.dispatcherEvent(null, events[type]);
        }

        switch (type)
        {
            case G_DataType.Score_Game:
                int oldHSVal =  getVali(G_DataType.Score_Highest);
                int curVAl = getVali(G_DataType.Score_Game);
                if (oldHSVal < curVAl)
                {
                    setVal(G_DataType.Score_Highest, curVAl);
                }
                break;
            case G_DataType.Var_Start:
                int m =  getVali(G_DataType.Start);
                int n = getVali(G_DataType.Var_Start);
                if(m < n)
                {
                    setVal(G_DataType.Start, n);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Float twin of setVal. It writes only the float part, and the best is compared and stored in
    /// the float part of Score_Highest or Distance_Highest, separate from their int parts.
    /// </summary>
    public static void setVal(G_DataType type, float val)
    {
        mData.data[(int)type].setVal(val);
        if (hasEvent(type))
        {
            GameEventDispatcher.dispatcherEvent(null, events[type]);
        }

        switch (type)
        {
            case G_DataType.Score_Game:
                float oldHSVal =  getValf(G_DataType.Score_Highest);
                float curVAl = getValf(G_DataType.Score_Game);
                if (oldHSVal < curVAl)
                {
                    setVal(G_DataType.Score_Highest, curVAl);
                }
                break;
            case G_DataType.Var_Start:
                float m =  getValf(G_DataType.Start);
                float n = getValf(G_DataType.Var_Start);
                if (m < n)
                {
                    setVal(G_DataType.Start, n);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Float accumulator; it keeps the float bests up to date the same way as the float setVal.
    /// </summary>
    public static void addVal(G_DataType type, float val)
    {
        mData.data[(int)type].addVal(val);
        if (hasEvent(type))
        {
            GameEventDispatcher.dispatcherEvent(null, events[type]);
        }

        switch (type)
        {
            case G_DataType.Score_Game:
                float oldHSVal =  getValf(G_DataType.Score_Highest);
                float curVAl =  getValf(G_DataType.Score_Game);
                if (oldHSVal < curVAl)
                {
                    setVal(G_DataType.Score_Highest, curVAl);
                }
                break;
            case G_DataType.Var_Start:
                float m =  getValf(G_DataType.Start);
                float n =  getValf(G_DataType.Var_Start);
                if (m < n)
                {
                    setVal(G_DataType.Start, n);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Marks the slot as String-typed, which changes how every later tryParse read of this slot
    /// behaves. No best-value logic applies to strings.
    /// </summary>
    public static void setVal(G_DataType type, string val)
    {
        mData.data[(int)type].setVal(val);
        if (hasEvent(type))
        {
            GameEventDispatcher.dispatcherEvent(null, events[type]);
        }
    }

    /// <summary>
    /// Per-index write for list-valued types. A non-negative index grows the child list with new
    /// slots until it has index+1 entries, then sets that child. The top-level value is also set to
    /// num, so it holds the last element written, not a sum. A negative index skips the list and
    /// sets only the top level.
    /// </summary>
    public static void setVal(G_DataType type, int index, int num)
    {
        G_Data data = mData.data[(int)type];
        if (index >= 0)
        {
            if (data.list.Count <= index)
            {
                int count = data.list.Count;
                while (count <= index)
                {
                    // Each padded child gets its own random offset from the G_Data constructor.
                    data.list.Add(new G_Data());
                    count++;
                }
            }
            data.list[index].setVal(num);
        }
        setVal(type, num);
    }

    /// <summary>
    /// Adds to both the child at index and the top-level slot, so the top level is a running total
    /// over all indices. For example, on an empty list addVal(Collect_Item, 3, 2) creates children
    /// 0 to 3, sets child 3 to 2 and raises the total by 2. A later addVal(Collect_Item, 1, 5)
    /// leaves child 3 at 2 and brings the total to 7.
    /// </summary>
    public static void addVal(G_DataType type, int index, int num)
    {
        G_Data data = mData.data[(int)type];
        if (index >= 0)
        {
            if (data.list.Count <= index)
            {
                int count = data.list.Count;
                while (count <= index)
                {
                    data.list.Add(new G_Data());
                    count++;
                }
            }
            data.list[index].addVal(num);
        }
        addVal(type, num);
    }

    /// <summary>
    /// 取得数据存储的值
    /// </summary>
    /// <returns>取得以int保存的值</returns>
    /// <param name="type">数据类别.</param>
    public static int getVali(G_DataType type, int index)
    {
        // An index past the end of the list reads as 0 and does not grow the list; a negative
        // index reads the top-level int instead.
        G_Data data = mData.data[(int)type];
        if (index >= 0)
        {
            if (data.list.Count <= index)
            {
                return 0;
            }
            return data.list[index].getVali();
        }
        else{
            return data.getVali();
        }
    }

    /// <summary>
    /// Returns the live slot object, so changes made through it skip event dispatch and best-value
    /// tracking.
    /// </summary>
    public static G_Data getData(G_DataType type)
    {
        G_Data data = mData.data[(int)type];
        return data;
    }

    /* set float */

    public static void setVal(G_DataType type, int index, float num)
    {
        // Float version of the indexed setter; padding and the top-level write behave as in the
        // int one.
        G_Data data = mData.data[(int)type];
        if (index >= 0)
        {
            if (data.list.Count <= index)
            {
                int count = data.list.Count;
                while (count <= index)
                {
                    data.list.Add(new G_Data());
                    count++;
                }
            }
            data.list[index].setVal(num);
        }
        setVal(type, num);
    }

    /// <summary>
    /// Float counterpart of the indexed accumulator; the top-level float sums all indices.
    /// </summary>
    public static void addVal(G_DataType type, int index, float num)
    {
        G_Data data = mData.data[(int)type];
        if (index >= 0)
        {
            if (data.list.Count <= index)
            {
                int count = data.list.Count;
                while (count <= index)
                {
                    data.list.Add(new G_Data());
                    count++;
                }
            }
            data.list[index].addVal(num);
        }
        addVal(type, num);
    }

    /// <summary>
    /// 取得数据存储的值
    /// </summary>
    /// <returns>取得以float保存的值</returns>
    /// <param name="type">数据类别.</param>
    public static float getValf(G_DataType type, int index)
    {
        // Mirrors the indexed getVali: missing children read as 0, and a negative index reads the
        // top-level float.
        G_Data data = mData.data[(int)type];
        if (index >= 0)
        {
            if (data.list.Count <= index)
            {
                return 0;
            }
            return data.list[index].getValf();
        }
        else
        {
            return data.getValf();
        }
    }
    #endregion

    #region interface functions

    /// <summary>
    /// The PickUpType overloads only cast to G_DataType. This works because the PickUpType members
    /// declared from G_DataType members carry the same numbers, so both name the same slot.
    /// </summary>
    public static void addVal(PickUpType type, float num = 1f)
    {
        addVal((G_DataType)type, num);
    }

    public static void addVal(PickUpType type, int num = 1)
    {
        addVal((G_DataType)type, num);
    }

    public static void addVal(PickUpType type, int index, int num)
    {
        addVal((G_DataType)type, index, num);
    }

    public static void addVal(PickUpType type, int index, float num)
    {
        addVal((G_DataType)type, index, num);
    }


    public static float getValf(PickUpType type)
    {
        return getValf((G_DataType)type);
    }

    public static float getValf(PickUpType type, int index)
    {
        return getValf((G_DataType)type, index);
    }

    public static int getVali(PickUpType type)
    {
        return getVali((G_DataType)type);
    }

    public static int getVali(PickUpType type, int index)
    {
        return getVali((G_DataType)type, index);
    }
    #endregion

    /// <summary>
    /// 重置数据，（设置为零）,
    /// for surviver
    /// </summary>
    /// <param name="type">Type.</param>
    public static void resetVal(G_DataType type)
    {
        // Clears one slot and every child without removing them, so the list length stays the
        // same. No event is dispatched.
        G_Data data = mData.data[(int)type];
        data.Reset();

        if (data.list != null)
        {
            int len = data.list.Count;
            for (int i = 0; i < len; i++)
            {
                data.list[i].Reset();
            }
        }
    }

    public static void ResetInGame()
    {
        // Logs the level and mode about to load before anything is cleared, so it shows the values
        // the caller set up.
        Debug.LogError("加载关卡 ： " + GameDataManager.getVali(G_DataType.Game_Level) + ", 游戏模式 : " + GameDataManager.getVali(G_DataType.Game_Mode));

        // The bound is exclusive at D_Reset_At_Game_Start_End (100), so only slots 35 to 99 are
        // cleared, unlike Reset. Role_Id, Weapon_Id, health, Game_Level and the other slots from
        // 100 up keep their values, which is why the level id read below is still valid.
        for (G_DataType type = G_DataType.Var_Start; type < G_DataType.D_Reset_At_Game_Start_End; type++)
        {
            mData.data[(int)type].Reset();
        }

        costItems.Clear();
        DynamicData.Clear();
        
        // The shared start event is refilled with the current level id and dispatched by name
        // after the clear, so listeners see zeroed run counters.
        mStartGameEvent.curLevelId = GameDataManager.getVali(G_DataType.Game_Level);
        GameEventDispatcher.dispatcherEvent("G_StartGameEvent", mStartGameEvent);

        // A negative level id, such as the -9999 set by Initialize, leaves the level-mode flag
        // unchanged.
        if (mStartGameEvent.curLevelId >= 0)
        {
            HasEnterLevelMode = true;
        }
        CurrentGaming = true;
    }

    public static bool HasEnterLevelMode
    {
        // Reads from PlayerUtils storage instead of the slot table, so the flag outlives Reset and
        // Initialize.
        get { return PlayerUtils.GetInt("is_user_has_enter_level_mode") == 1; }
        // The setter stores 1 whatever value is assigned, so this property can only switch the
        // flag on.
        set { PlayerUtils.Save("is_user_has_enter_level_mode", 1); }
    }

    public static bool CurrentGaming
    {
        get
        {
            // Reads the extra slot at index Count; any stored value other than 1 reads as false.
            return GameDataManager.getVali(G_DataType.Count) == 1;
        }
        set
        {
            Debug.Log("CurrentGaming : " + value);
            // Goes through setVal, so the int part of that slot is written and any event
            // registered for it would be dispatched.
            GameDataManager.setVal(G_DataType.Count, value? 1 : 0);
        }
    }

    /// <summary>
    /// The first use of an id clones an item from ItemManager and stores the clone; later calls add
    /// to its Count. A negative nums subtracts, so +3 followed by -1 leaves Count 2 above the
    /// clone's starting value.
    /// </summary>
    public static void addCostItem(ItemID id, int nums)
    {
        if (!costItems.ContainsKey((int)id))
        {
            Item item = ItemManager.instance.CloneItem((int)id);
            costItems.Add((int)id, item);
        }

        costItems[(int)id].Count += nums;
    }

    public static Dictionary<int, Item> getCostItems()
    {
        // Returns the stored dictionary itself, so callers see later additions and the clearing
        // done by Reset or ResetInGame.
        return costItems;
    }


    #region filters
    /// <summary>
    /// Without tryParse these filters return the raw float, int or string part of the slot. With
    /// tryParse they convert from whichever part the slot's mType names, as G_Data does.
    /// </summary>
    public static float getValf(G_DataType type, bool tryParse = false)
    {
        return mData.data[(int)type].getValf(tryParse);
    }

    public static int getVali(G_DataType type, bool tryParse = false)
    {
        return mData.data[(int)type].getVali(tryParse);
    }

    public static string getValstr(G_DataType type, bool tryParse = false)
    {
        return mData.data[(int)type].getValstr(tryParse);
    }




    /// <summary>
    /// Builds a new snapshot on each call. Attack, defense and weapon stats are read as floats, so
    /// they must have been written with the float setters; life stays at its default 0.
    /// </summary>
    public static GameParam getGameParam()
    {
        GameParam gp = new GameParam();
        gp.roleId = getVali(G_DataType.Role_Id);
        gp.levelId = getVali(G_DataType.Game_Level);
        gp.weaponId = getVali(G_DataType.Weapon_Id);

        gp.heroAttack = getValf(G_DataType.Role_Attack);
        gp.heroDefense = getValf(G_DataType.Role_Defense);
        gp.weaponAttack = getValf(G_DataType.Weapon_Attack);
        gp.weaponPower = getValf(G_DataType.Weapon_Attack_Range);

        return gp;
    }

    /// <summary>
    /// Role ids of 100 or more are shifted down by 100, and smaller ids are taken as already an
    /// index, so 103 and 3 both give 3. getCurrentRoleId does the reverse, so both give 103. An id
    /// of -1 gives -1 here and 99 there.
    /// </summary>
    public static int getCurrentRoleIndex()
    {
        int id = getVali(G_DataType.Role_Id);
        return (id < 100 ? id : (id - 100));
    }

    public static int getCurrentRoleId()
    {
        int id = getVali(G_DataType.Role_Id);
        return (id >= 100 ? id : (id + 100));
    }

    /// <summary>
    /// Uses the same scheme with an offset of 930, but a negative id returns -1 first. For example,
    /// 935 and 5 both give index 5.
    /// </summary>
    public static int getCurrentRiderIndex()
    {
        int id = getVali(G_DataType.Rider_ID);
        if (id < 0)
        {
            return -1;
        }

        return (id < 930 ? id : (id - 930));
    }

    /// <summary>
    /// Reverse of the rider index: 5 and 935 both give 935, and a negative id stays -1.
    /// </summary>
    public static int getCurrentRiderId()
    {
        int id = getVali(G_DataType.Rider_ID);

        if (id < 0)
        {
            return -1;
        }

        return (id >= 930 ? id : (id + 930));
    }

    /// <summary>
    /// Offset 960: 962 and 2 both give index 2, and a negative id gives -1.
    /// </summary>
    public static int getCurrentSnowboardIndex()
    {
        int id = getVali(G_DataType.Snow_Board_Index);

        if (id < 0)
        {
            return -1;
        }
        return (id < 960 ? id : (id - 960));
    }

    /// <summary>
    /// Reverse of the snowboard index: 2 and 962 both give 962.
    /// </summary>
    public static int getCurrentSnowboardId()
    {
        int id = getVali(G_DataType.Snow_Board_Index);

        if (id < 0)
        {
            return -1;
        }

        return (id >= 960 ? id : (id + 960));
    }


    /// <summary>
    /// The int in GAME_CHANNEL is cast straight to the enum, so the default of 0 reads as NORMAL.
    /// </summary>
    public static GameChannel getCurrentChannel()
    {
        return (GameChannel)getVali(G_DataType.GAME_CHANNEL);
    }

    public static void setCurrentChannel(GameChannel channel)
    {
        setVal(G_DataType.GAME_CHANNEL, (int)channel);
    }

    /// <summary>
    /// Offset 31 with no explicit negative check; -1 is below 31, so it is returned unchanged.
    /// getCurrentPetId does check and returns -1.
    /// </summary>
    public static int getCurrentPetIndex()
    {
        int id = getVali(G_DataType.Pet_ID);
        return (id < 31 ? id : (id - 31));
    }

    public static int getCurrentPetId()
    {
        int id = getVali(G_DataType.Pet_ID);
        if (id < 0)
        {
            return -1;
        }
        return (id >= 31 ? id : (id + 31));
    }

    #endregion

    #region 加成的控制

    /// <summary>
    /// 增加加成比例
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="value">Value.</param>
    public static void addPropAddRate(G_Prop_Type type, float value)
    {
    }

    public static void setPropAddRate(G_Prop_Type type, float value)
    {
    }


    public static void addPropAddTime(G_Prop_Type type, float value)
    {
    }

    public static void setPropAddTime(G_Prop_Type type, float value)
    {
    }

    /// <summary>
    /// 因为加成是可以叠加的，比如 道具有两个 一个是 所有的道具持续时间增加10秒 ，另外一个是 吸铁石的持续时间增加5秒
    /// 这个结果就是最后是15秒，也有可能没有
    /// </summary>
    /// <returns>The property add time.</returns>
    /// <param name="type">Type.</param>
    /// <param name="defaultValue">Default value.</param>
    public static float getPropAddedTime(G_Prop_Type type, float defaultValue)
    {
        float timeAdd = getValf(G_DataType.Prop_Add_Time);//所有道具添加的时间
        float timeAdd2 = getValf(G_DataType.Prop_Add_Time, (int)type);//单个道具添加的时间
        float rateAdd = getValf(G_DataType.Prop_Add_Rate); //所有道具添加的加成比例
        float rateAdd2 = getValf(G_DataType.Prop_Add_Rate, (int)type); //单个道具添加的加成比例
        // Flat additions are summed before the rate multiplier is applied. For example, a default
        // of 5000 with 1000 for all props, 500 for this type, rate 0.5 for all and 0 for this type
        // gives (5000+1000+500)*(1+0.5+0) = 9750.
        defaultValue = (defaultValue + timeAdd + timeAdd2) * (1 + rateAdd + rateAdd2);
        return defaultValue;
    }
    #endregion
    /// <summary>
    /// 监听数据的变化
    /// </summary>
    static void registerEvt()
    {
        // Each pair binds a data type to its reused event object and sets that type's bit in
        // eventFlags. Later writes consult the dictionary, and Add throws if a type is registered
        // twice, which is why Initialize guards the call.
        events.Add(G_DataType.Game_Status, mGameStatusEvt);
        eventFlags |= 1 << (G_DataType.Game_Status - G_DataType.Start);

        events.Add(G_DataType.Last_Consume_Prop, mConsumeEVT);
        eventFlags |= 1L << (G_DataType.Last_Consume_Prop - G_DataType.Start);

        events.Add(G_DataType.Health, mHealthEvt);
        eventFlags |= 1L << (G_DataType.Health - G_DataType.Start);

        events.Add(G_DataType.Coin_Collection, mCollectionCoinEvt);
        eventFlags |= 1L << (G_DataType.Coin_Collection - G_DataType.Start);

        events.Add(G_DataType.Kill_NPC, mKillNpcEvent);
        eventFlags |= 1L << (G_DataType.Kill_NPC - G_DataType.Start);

        events.Add(G_DataType.Task_Progress, mTaskProgressEvent);
        eventFlags |= 1L << (G_DataType.Task_Progress - G_DataType.Start);

        //因为这个数值只是用于UI倒计时使用
        events.Add(G_DataType.Game_Time_Remain, mTimeRemainChangeEvent);
        eventFlags |= 1L << (G_DataType.Game_Time_Remain - G_DataType.Start);
    }
}

/// <summary>
/// Wraps the slot array so it can be serialized as one object; loadConfig sizes and fills
/// mData.data.
/// </summary>
[Serializable]
class G_DataInfo
{
    public G_Data[] data;
}

/// <summary>
/// One value slot. The int and float parts are independent: each setter and reader touches only its
/// own part, unless a tryParse read picks a part by mType. list holds indexed child slots for
/// per-index data.
/// </summary>
[Serializable]
public class G_Data
{
    internal G_ValueType mType;
    private int iVal;
    private float fVal;
    private string sVal;

    public List<G_Data> list;

    /// <summary>
    /// Each instance picks a random offset in its constructor. iVal and fVal store the logical
    /// value plus this offset; the Ival and Fval properties add it on write and subtract it on
    /// read. For example, with FLAG at 300, setVal(5) stores 305 and getVali returns 5.
    /// </summary>
    private int FLAG;  // 这个变量是为了保证跟程序输出的版本的 g_gamedata 是一样的，防止修改

    public G_Data()
    {
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so the offset is
        // 124 to 878. It must be set before Reset, because Reset writes through the offset-adding
        // properties.
        FLAG = UnityEngine.Random.Range(124, 879);
        this.Reset();
    }

    /// <summary>
    /// A logical zero is stored as the offset itself. Children are reset recursively but never
    /// removed. mType is left unchanged, so a slot that was set to a string stays String-typed.
    /// </summary>
    public void Reset()
    {
        Ival = 0;
        Fval = 0;
        sVal = "";
        // On a new instance the list is still null; creating it here lets the indexed setters rely
        // on it existing.
        if (list == null)
        {
            list = new List<G_Data>();
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Reset();
        }
    }

    public void setVal(int val)
    {
        Ival = val;
    }

    private int Ival
    {
        get
        {
            return iVal - FLAG;
        }
        set
        {
            iVal = value + FLAG;
        }
    }

    private float Fval
    {
        get
        {
            return fVal - FLAG;
        }
        set
        {
            fVal = value + FLAG;
        }
    }

    public void addVal(int val)
    {
        // The compound assignment reads through the getter and writes through the setter, so the
        // offset is removed and re-added and the addition acts on the logical value.
        Ival += val;
    }

    public void setVal(float val)
    {
        Fval = val;
    }

    public void addVal(float val)
    {
        Fval += val;
    }

    public void setVal(string val)
    {
        mType = G_ValueType.String;
        sVal = val;
    }

    /// <summary>
    /// With tryParse, the part read follows mType: Int converts the int part, and String parses
    /// sVal. A failed parse yields 0, because TryParse sets its out argument to 0. UnKnown, or
    /// tryParse false, returns the float part.
    /// </summary>
    public float getValf(bool tryParse = false)
    {
        if (tryParse)
        {
            switch (mType)
            {
                case G_ValueType.Int:
                    return Ival;
                case G_ValueType.Float:
                    return Fval;
                case G_ValueType.String:
                    float v = -1;
                    float.TryParse(sVal, out v);
                    return v;
            }
        }
        return Fval;
    }

    /// <summary>
    /// Uses the same selection as getValf; a Float slot is truncated toward zero, so 2.9 gives 2
    /// and -2.9 gives -2. Only setVal(string) changes mType, so a slot never set to a string reads
    /// as Int.
    /// </summary>
    public int getVali(bool tryParse = false)
    {
        if (tryParse)
        {
            switch (mType)
            {
                case G_ValueType.Int:
                    return Ival;
                case G_ValueType.Float:
                    return (int)Fval;
                case G_ValueType.String:
                    int v = -1;
                    int.TryParse(sVal, out v);
                    return v;
            }
        }
        return Ival;
    }

    /// <summary>
    /// Without tryParse this returns sVal, which is empty after Reset even when numbers are stored.
    /// </summary>
    public string getValstr(bool tryParse = false)
    {
        if (tryParse)
        {
            switch (mType)
            {
                case G_ValueType.Int:
                    return Ival.ToString();
                case G_ValueType.Float:
                    return Fval.ToString();
                case G_ValueType.String:
                    return sVal;
            }
        }

        return sVal;
    }

    public G_ValueType getValueType()
    {
        return mType;
    }
}

//活动相关
public class ActivityIdD
{
    /// <summary>
    /// 标准的模式
    /// </summary>
    public const int Normal = 0;
    /// <summary>
    /// 万圣节相关活动
    /// </summary>
    public const int Activity_Wanshengji = 1;
    /// <summary>
    /// 圣诞节相关
    /// </summary>
    public const int Activity_Christmas = 2;
}

/// <summary>
/// 游戏中的不同的计数  游戏开始时会将数值都重置 
/// </summary>
public enum G_DataType
{
    /// <summary>
    /// 不受影响的数值开始
    /// </summary>
    Start = 0,
    /// <summary>
    /// Constant_Start aliases Start, and Distance_Highest also has the value 0, so all three name
    /// slot 0. That is the slot setVal raises from Distance_Game through Var_Start.
    /// </summary>
    Constant_Start = Start,


    Distance_Highest = 0, // 最高的距离
    Score_Highest = 1, //最高分数
    Game_Status = 2, // 游戏的状态 menu running pause die     G_GameStatusEvent
    Get_Pet_Distance = 3, // 抢劫宠物要求的拖车的最小距离
    Card_Min_Distance = 4, // 随机卡片的最小距离
    Card_Max_Distance = 5, // 随机卡片的最大距离
    Server_CallBack = 6, // 接受服务器数据的回调函数
    Random_Card_Num = 7, // 产生的随机卡片的数量的上限

    PackageList_Data = 8, // 获取包的数据
    Need_Confirm_Payment = 9, ////走到关卡内部重新弹出支付确认界面时的标记
    Coin_Add_Rate = 10,
    Score_Add_Rate = 11,
    Prop_Add_Time = 12, // 所有的道具持续时间增加时长  单位：ms   适用于所有类型的道具
    Prop_Add_Rate = 13, // 所有的道具的持续时间增加倍率 0.5就是增加50% 适用于所有类型的道具
    /// <summary>
    /// 游戏中活动类型 ， 新版本的定义  万圣节活动的开启也是通过服务器控制的 和 Open_Activity 类似，但是先后不同   10.29 服务器进行存储
    /// </summary>
    Activity_ID = 14,
    /// <summary>
    /// 游戏的模式（用于控制玩家选择的是开始界面的游戏模式还是过关模式， 目前用于过关模式中玩家选择开始界面逻辑时使用）
    /// </summary>
    Game_Mode = 15,
    /// <summary>
    /// 游戏中的当前渠道号 ，现有的写死的渠道好 ，启动游戏前需要读取
    /// --- 20160108 : 为了防止 007项目被改名，需要添加腾讯其这个渠道
    /// </summary>
    GAME_CHANNEL = 16,
    /// <summary>
    /// 当前游戏的APPID , 启动游戏前需要读取服务器，除了开始的默认APPID，默认采用配置在工程文件中的APPID
    /// </summary>
    GAME_APP_ID = 17,
    /// <summary>
    /// 活动状态 是否打开活动服务器控制  0 - 2个阶段
    /// (简称大转盘状态 -- 5月活动 ,之前需要等待服务器返回确认标志 （json key : activity状态）,
    /// 如果没有，默认是关闭 ,但是现在发现服务器返回的数据文件中有可能丢失，所以修改方案 : 默认就是打开的状态 )
    /// </summary>
    Open_Activity = 18,
    /// <summary>
    /// 是否打开渠道图标显示
    /// </summary>
    Channel_Icon = 19,

    #region 渠道功能支持(为了支持渠道新增功能) 2016.01.28
    /// <summary>
    /// 打包功能控制版本 -- 服务器Key是 config 
    /// </summary>
    CONFIG_VERSION = 20,
    /// <summary>
    /// 是否跳过玩家在获取暂停界面的暂停奖励的时候关闭道具推荐页面(解决悠悠村渠道关闭道具推荐时退不出去的问题)
    /// </summary>
    SKIP_PROP_PAGE = 21,
    /// <summary>
    /// 是否打开点击礼包界面的第一次关闭界面时的二次确认关闭
    /// </summary>
    CLOSE_GIFT_CONFIRM = 22,
    /// <summary>
    /// 短信推送开启类型 ： 2 -> 主界面打开就显示 ， 3 -> 玩家点击开始建后开启推送
    /// </summary>
    PUSH_TYPE = 23,
    /// <summary>
    /// 场景中道具推荐时间 
    /// </summary>
    PROP_PUSH_TIME = 24,
    /// <summary>
    /// 是否打开高级按钮的坐标自定义
    /// 0：默认坐标，1：礼包界面坐标 2：道具界面坐标 3：转盘界面坐标 4:开启高级按钮自定义功能
    /// </summary>
    AdvanceButtonPosition = 25,
    /// <summary>
    /// 渠道控制打开奖励界面的第三个按钮的功能 0 ： 道具推荐  1 ： 礼包功能
    /// </summary>
    Open_Gift_Reward = 26,
    /// <summary>
    /// VIP礼包收集 玩家购买时间标志
    /// </summary>
    VIP_Button_Collection = 27,
    /// <summary>
    /// 一卡双呼 始终是腾讯渠道
    /// </summary>
    Channel_ID = 28,
    /// <summary>
    /// 默认宏定义和服务器控制的渠道的默认宏兑取
    /// </summary>
    Channel_ScriptDefineSymbol = 29,
    /// <summary>
    /// 一卡双呼渠道：宝石支付为钻石时，需判断是否需要再弹框
    /// </summary>
    Need_Confirm_Currency = 30,
    #endregion
    #region 下面的游戏数据 会保持不变

    /// <summary>
    /// Slots 0 to 34 are never cleared by Reset or ResetInGame, because both begin at Var_Start.
    /// </summary>
    Constant_End = 34,
    #endregion

    D = 34,
    /// <summary>
    /// Var_Start and D_Reset_At_Game_Start_Begine share the value 35 with Distance_Game, so the
    /// Var_Start case in setVal matches writes to Distance_Game.
    /// </summary>
    Var_Start = 35,
    /// <summary>
    /// 开始游戏后到关卡结束时会保留，游戏结束时会根据不同数值存储到本地或者服务器
    /// </summary>
    D_Reset_At_Game_Start_Begine = Var_Start,
    Distance_Game = 35, // 拖车的大概移动距离 游戏结束时，都会保存到本地
    Score_Game = 36, // 游戏分数
    Game_Star = 37, // 游戏星星数
    Game_Result = 38, // 游戏的结果 开始界面成功还是失败的选择 
    Coin_Collection = 39, // 收集的金币数量
    Diamond_Collectdion = 40, // 收集的钻石数量
    Kill_NPC_Batter = 41, // 收集的看不见的NPC攻击体数量
    Kill_NPC = 42, //杀死的NPC数量
    Collect_Reel = 43,// 收集的录音带数量
    Collect_Fragment = 44, // 收集的碎片数量
    Collect_Item = 45, // 收集的道具的数量,根据id 取值
    Miss_NPC = 46, // 错过的NPC数量
    Game_Time_Total = 47, // 游戏时间总计
    Game_Time_Remain = 48, // 游戏当前剩余时间
    Game_Time_Start = 49,//游戏开始时间
    Resurrect_Count = 50, // 复活次数
    Dead_RoadName = 51, //主角死亡时所在的道路名称
    Card = 52, //下面是玩家掉落的东西，自动结算，复活时保留
    Box = 53, //收集的宝箱
    Tutorial = 54, //玩家是否是游戏的第一次进入
    红包 = 55,
    话费 = 56,
    抽奖券 = 57,
    /// <summary>
    ///  临时存储，不会保存到文件
    /// </summary>
    Tmp_Data1 = 97,
    /// <summary>
    /// Tmp_Data1 to Tmp_Data3 lie below 100 and are cleared by ResetInGame; Tmp_Data4 at 124 is
    /// cleared only by Reset.
    /// </summary>
    Tmp_Data2 = 98,
    Tmp_Data3 = 99,
    /// <summary>
    /// Exclusive end of the ResetInGame range; slots 100 to 149 keep their values across
    /// ResetInGame and are cleared only by Reset.
    /// </summary>
    D_Reset_At_Game_Start_End = 100,

	Role_Id = 101, // 当前使用的角色ID 
    Weapon_Id = 102, //当前使用的武器ID

    Health_Max = 103, //最大血量
    Health = 104, //当前血量

    Game_Level = 105, // 当前游戏的关卡ID
    Pet_ID = 106,	// 跟随的宠物的ID
    Rider_ID = 107,	//骑乘的载体的ID
	
	ItemDropAdd = 108,//出现道具机率加成，数值范围[0,100]
    Role_Attack = 109,	//	主角玩家的攻击力
    Role_Defense= 110, // 主角玩家的防御力

    //Weapon

    Weapon_Attack = 112,// 武器的攻击力
    Weapon_Attack_Range = 113, // 武器的攻击范围
    //Item
	
	Last_Consume_Prop = 114, // 最后一次消耗的道具 G_ConsumeEvent

    Task_Progress = 115,
    Task_Total = 116,

    Weapon_Index = 117, //只用于量子初始道具购买时使用

    #region 玩废土

    Game_Level_Type = 118, //普通关卡还是活动关卡 0-普通关卡 1-活动关卡(体力关卡) 活动关卡需要判断进入次数
    Game_Level_Times = 119, //历史通关次数

    #endregion

    Car_Blood = 120, //记录每次增加的血量使用  时间  饱食度 加血量
    Skin_Index = 121,  
    Snow_Board_Index = 122,
    Status_Code = 123,
    Tmp_Data4 = 124,
    活动类型 = 125,
    挑战选手_ID = 126,
    参赛NPC = 127,
    挑战分数 = 128,
    游戏难度 = 129,
    帽子 = 130,
    背包 = 131,

    Var_End = 149,

    /// <summary>
    /// Count sizes the slot table at Count + 1 entries, and its own index holds the CurrentGaming
    /// flag.
    /// </summary>
    Count = 150,
    /// <summary>
    /// The names from here on are aliases. Many reuse an existing member's value and so read and
    /// write the same slot; PLAYER_BLOOD, for example, shares Role_Id's slot. The rest take spare
    /// numbers in the ranges 58 to 96 and 132 to 141 that the members above do not use.
    /// </summary>
    ACT_TYPE = 活动类型,
    AppID = GAME_APP_ID,
    BATTLE_SPIRE_BOSS_COUNT = 58,
    CALL_NPC_TUTORIAL = 59,
    CHANEL = GAME_CHANNEL,
    CHEST_GUARDER = 60,
    COIN = Coin_Collection,
    COMPETITION_CUR_ROLE_ID = 61,
    COMPETITION_LAST_ROLE_ID = 62,
    CURRENTTIME_YEAR = 63,
    CURRENT_EQUIP_ID = 64,
    CURRENT_MODEL_TYPE = 65,
    CURRENT_PET_ID = Pet_ID,
    CURRENT_ROLE_ID = Role_Id,
    CURRENT_STAR_LEVEL = 66,
    CURRENT_WEAPON_ID = Weapon_Id,
    CardMaxDistance = Card_Max_Distance,
    CardMinDistance = Card_Min_Distance,
    CardRandomNum = Random_Card_Num,
    ChannelID = Channel_ID,
    ChannelIcon = Channel_Icon,
    ChargeConfigShowType = Need_Confirm_Currency,
    C_SAMPLE = Coin_Collection,
    ConfigVersion = CONFIG_VERSION,
    CurCompetitionNPCRole = 67,
    CurCompetitionRankId = 68,
    CurGameModel = Game_Mode,
    CurPetId = Pet_ID,
    CurReviveTimes = Resurrect_Count,
    CurrentCoin = Coin_Collection,
    CurrentGameModel = Game_Mode,
    CurrentKill = GameRankDirrectKillMonsterNum,
    CurrentScore = Score_Game,
    DT_BESCO = 69,
    Distance = Distance_Game,
    ENEMY_STAR_LEVEL = 70,
    F_IS_TUTORIAL = 71,
    F_SAVE_GUIDE = 72,
    GAME_DIFFICULTY = 游戏难度,
    GAME_MODEL = Game_Mode,
    GAME_TYPE = 73,
    GameRankDirrectKillMonsterNum = 74,
    GuideContro = 75,
    InitShowPetDistance = Get_Pet_Distance,
    JIUXIAOTI = 76,
    LASTGAMEPOINTS = 77,
    LevelAccomplish = 78,
    LuckyWheelWordsResult = 79,
    MODEL_GUIDE = 80,
    MODEL_LEVEL_TYPE = 81,
    MODEL_ROLE = Role_Id,
    MONSTER_AI = 82,
    MUSIC = 83,
    NEW_MONSTER_COUNT = GameRankDirrectKillMonsterNum,
    NewMeryIsBuy = 85,
    OPENGIFT_REWARD = Open_Gift_Reward,
    OneBear = 86,
    OpenActivityPage = Open_Activity,
    OpenGameAtDate = 87,
    PBINDEX = 88,
    PET_ID = Pet_ID,
    PLAYER_BLOOD = Role_Id,
    PRE_PET_ID = 89,
    PackageListData = PackageList_Data,
    PetID = Pet_ID,
    PushType = PUSH_TYPE,
    RANDOMCARD_NUM = Random_Card_Num,
    ROLE_LEVEL = 90,
    ROLE_SHOW_LEVEL = 91,
    RUNNING_TARGET_NPC_ID = 92,
    SELECTED_PET = Pet_ID,
    SELECTED_ROLE_ID = 141,
    ScriptDefineSymbols = Channel_ScriptDefineSymbol,
    SelectPetId = Pet_ID,
    ShareCounts = 93,
    SkipGiftConfirm = CLOSE_GIFT_CONFIRM,
    SkipItemPage = SKIP_PROP_PAGE,
    TencentID = 94,
    VIPBTNSHOWASCOLLECTION = VIP_Button_Collection,
    VIP对战AI = 95,
    VIP对战Diff = 96,
    VIP对战Score = 132,
    VIP对战UID = 133,
    VIP对战UnLockRole = 134,
    distance = Distance_Game,
    npc = 135,
    npc_id = 136,
    npc_score = 137,
    roleLimit = 138,
    宝箱次数 = 139,
    进入游戏场景类型 = 140,
    金币 = Coin_Collection,
}

/// <summary>
/// Game status.游戏的状态
/// </summary>
public enum G_GameStatus
{
    /// <summary>
    /// Names the states for the Game_Status slot; the values start at 0, so a slot holding 0
    /// corresponds to Menu.
    /// </summary>
    Menu = 0,
    Running = 1,
    Pause = 2,
    Die = 3
}

[Serializable]
public enum G_ValueType
{
    /// <summary>
    /// Int comes first and is therefore the default for G_Data.mType; no G_Data setter assigns
    /// Float or UnKnown.
    /// </summary>
    Int,
    Float,
    String,
    UnKnown
}

/// <summary>
/// Plain value holder filled by GameDataManager.getGameParam.
/// </summary>
public class GameParam
{
    public int roleId;

    public float heroAttack;

    public float heroDefense;

    public float weaponPower;
    public float weaponAttack;

    /// <summary>
    /// 目前游戏没有 血量的概念
    /// </summary>
    public int life;

    public int weaponId;

    public int levelId;
}

/// <summary>
/// getPropAddedTime uses the non-negative members as list indexes into the Prop_Add_Time and
/// Prop_Add_Rate slots: Magnet 0, Shark 1, Shield 2, Double_Coin 3, Double_Attack 4.
/// </summary>
public enum G_Prop_Type
{
    /// <summary>
    /// 这个只用来设置所有的加成
    /// </summary>
    All = -1,
    Magnet,
    Shark,
    Shield,
    Double_Coin,
    Double_Attack
}

public class ServerConfig
{
}

/// <summary>
/// 用于游戏内事件产生的数字 和  游戏的 pay.cs 内的 state 不重复
/// --- 这是游戏场景中拾取的东西 GameDataManager ， 全局触发的为 PayController
/// --- 为了解决 PayController.controll 没有加载的时候无法切换到游戏外面的支付order 
/// </summary>
public enum PickUpType
{
    /// <summary>
    /// Members built from G_DataType values name the same slots. SCORE aliases 积分 and so names
    /// Score_Game, whose writes also update Score_Highest.
    /// </summary>
    金币 = G_DataType.Coin_Collection,
    钻石 = G_DataType.Diamond_Collectdion,
    积分 = G_DataType.Score_Game,
    碎片 = G_DataType.Collect_Fragment,
    卡片 = G_DataType.Card,
    宝箱 = G_DataType.Box,
    抽奖券 = G_DataType.抽奖券,
    ELECTRIC = G_DataType.Collect_Item,
    SCORE = 积分,
    重建材料A = 160,
    重建材料B = 161,
    重建材料C = 162,
}

/// <summary>
/// Several names share each value. setCurrentChannel stores the number in GAME_CHANNEL, so any
/// alias of a value reads back as the same channel.
/// </summary>
public enum GameChannel
{
    /// <summary>
    ///  与 腾讯 一样 -- 默认
    /// </summary>
    NORMAL = 0, 
    默认 = 0,  //ScriptDefineSymbol = TENCENT   ， 用于腾讯的 ， 也是 没有开启  游戏包的时候

    /// <summary>
    /// SDK 打包接入OK 
    /// </summary>
    QIHOO = 1, // 360
    奇虎360 = 1, // 360    ScriptDefineSymbol = TENCENT_SPECIAL


    TENCENT = 2, // 有自己的包
    腾讯 = 2,
    /// <summary>
    /// SDK 接入  和 默认的类似 --- 为了繁殖的
    /// </summary>
    TENCENT_SPECIAL = 3,
    腾讯专版 = 3,


    BAIDU = 4, // F2F  -> SDK
    百度 = 4, // F2F  -> SDK


    CM = 5, // 移动
    移动 = 5, // 移动

    CT = 6,
    /// <summary>
    /// 计费模式改为MM 
    /// </summary>
    CMMM = 7,
    移动MM = 7,
    /// <summary>
    /// SDK
    /// </summary>
    WANDOUJI = 8,
    豌豆荚 = 8,

    CU = 9, // 联通 //  SDK
    联通 = 9,

    CX = 10, // 电信 SDK
    电信 = 10,

    BaiDu_Special = 11, // 百度的打包换包 -- B包           -      包名
    /// <summary>
    /// sdk 渠道，接入中
    /// </summary>
    悠悠村 = 12,
    PPS = 13, //# REAL_PPS
    纯净包 = 14, //pure
    安智包 = 15, //# REAL_ANZHI
    陌陌包 = 16, // # REAL
    乐视 = 17, // # REAL_LETV
    AnZhi = 安智包,
    AnZhi360 = 18,
    AnZhiZhuangBanJi = 19,
    Anzhi = 安智包,
    BAIDU2 = 20,
    BaiDuShouJi = 21,
    BuLaiDeng = 22,
    CHANNEL_DINOQ_OSS = 23,
    CMPA = 24,
    Channel_jinritoutiao = 25,
    IOS_OverSea = 26,
    Jinli = 27,
    KingSoft = 28,
    LETV = 乐视,
    Momo = 陌陌包,
    Pure = 纯净包,
    QQ = 29,
    QQ2 = 30,
    QiHu = QIHOO,
    QiHu360 = QIHOO,
    Qihoo = QIHOO,
    TG_IOS101 = 31,
    TWKR3 = 32,
    UUC = 悠悠村,
    WP8_JOYMENT = 33,
    WanDouJia = WANDOUJI,
    XiaoMi = 34,
    YingYongBao = 35,
    gmxxl360 = 36,
    gmxxlAy = 37,
    gmxxlDx = 38,
    gmxxlMm = 39,
    gmxxlMmhybird = 40,
    gmxxlOppo = 41,
    gmxxlYx4 = 42,
    no_channel = NORMAL,
    ym = 43,
    ywt = 44,
}
