/*
 * Runs one processing station on a production line: its Tuk worker takes in products, and each
 * finished cycle spawns a product of outputId priced from the station's level tables and sends it
 * along LinePathObjs. It also drives the worker's mood: boredom after idle time, a hot, tired,
 * lazy chain rolled per product, cheer and happy on skill messages, and waking a lazy worker by
 * click. Init and SetSortingOrder must run before Start, which reads processId, inputId and the
 * sort order to set up the Tuk. Mood timers pause while a global or process skill is active.
 */
using DG.Tweening;
using Runtime.Commands;
using Runtime.Modules;
using Runtime.Modules.Task;
using Runtime.Tools;
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using static GlobalConfig;

public class ProcessBlock : Block
{
    public struct ProductPriceInfo {
        public int price;
        public bool isMultiple;
    }

    public int processId;
    public int factoryId;
    public int lineId;

    private int inputId;
    private int outputId;


    [Header("参考数据")]
    [SerializeField]
    private float boredTime = 0;

    [SerializeField]
    private int lazyStage = 0;
    [SerializeField]
    private float lazyTime = 0;
    [SerializeField]
    float lazyMaxTime = 0;

    private List<Transform> LinePathObjs;
    private Transform objParent;
    public List<PathBlock> PathList { get; set; }

    public Tuk tuk;
    public SkeletonAnimationController tukAppearEffect;
    private int tukSortOrderIndex;
    private float makeTime = 0;
    private int curProductPrice = 0;

    public bool IsUpdateShow { get; set; }

    // Start is called before the first frame update
    void Start()
    {
        blockType = "ProcessBlock";
        string tukName = GetTukName();

        tuk = GetComponentInChildren<Tuk>();
        tuk.Init(tukName);
        tuk.SetInputId(inputId);
        tuk.SetActions((product) =>
        {
            curProductPrice = product.Price;
            product.gameObject.SetActive(false);
            // The product is hidden at once and destroyed half a second later; only its price is
            // kept as the base for the next output.
            GameObject.Destroy(product.gameObject, 0.5f);

            ResetBoredTime();
        }, (pos) =>
        {
            CreateProduct(pos);
        });
        tuk.SetSortingOrder(tukSortOrderIndex);
        tuk.SetOnClickMood(OnClickTuk);

        if (IsUpdateShow)
        {
            tuk.gameObject.SetActive(false);
            tukAppearEffect.gameObject.SetActive(true);
            tukAppearEffect.Play("show1", false);
            AudioManager.Instance.PlayHarmer();
            // Only "appear" reactivates the tuk, but any state event starts the scale-in and hides
            // the effect.
            tukAppearEffect.OnStateEvent = ((name) =>
            {
                if (name == "appear")
                {
                    tuk.gameObject.SetActive(true);
                }
                tuk.GetComponent<Transform>().localScale = Vector3.zero;
                tuk.GetComponent<Transform>().DOScale(Vector3.one, 0.2f);
                tukAppearEffect.gameObject.SetActive(false);
            });
        }


        //更新链条速度
        int lv = Singleton<FactoryModel>.Instance.GetProcessStationLv(factoryId, lineId, processId);
        if (lv != 0)
        {
            float speed = Singleton<ProcessingStationLvTable>.Instance.GetTbFloat(lv.ToString(), "speed");
            tuk.timeScale = speed;
        }


        _RegistMsg();
    }

    /// <summary>
    /// A click only clears the mood in the full lazy stage (3), and counts as a lazy worker woken.
    /// </summary>
    void OnClickTuk()
    {
        if (lazyStage == 3)
        {
            AudioManager.Instance.PlayLazyClick();
            ResetLazyState();
            Singleton<TaskRecordModel>.Instance.AddLazyTukWake(1);
            // The wake is recorded for every click in stage 3; the task update message goes out
            // only when the current task counts wakes.
            if (Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.LazyTukWake))
            {
                Singleton<MsgCenter>.Instance.Send(MsgType.TaskUpdate);
            }
        }
    }

    void _RegistMsg()
    {
        Singleton<MsgCenter>.Instance.Register(MsgType.ProcessSkillStart, OnPlayCheer);
        Singleton<MsgCenter>.Instance.Register(MsgType.ProcessSkillEnd, OnPlayHappyOnce);
        Singleton<MsgCenter>.Instance.Register(MsgType.GlobalSkillStart, OnPlayCheer);
        Singleton<MsgCenter>.Instance.Register(MsgType.GlobalSkillEnd, OnPlayHappyOnce);
        Singleton<MsgCenter>.Instance.Register(MsgType.PlayCheerOnce, OnPlayCheerOnce);
    }

    void OnPlayCheerOnce()
    {
        if (tuk.mood != null)
        {
            tuk.mood.PlayMood(MoodObj.MoodType.Cheer, 2);
        }
    }

    /// <summary>
    /// StopMood comes first because Happy (90) is lower than Cheer (100), and MoodObj would
    /// otherwise drop it while a skill cheer plays.
    /// </summary>
    void OnPlayHappyOnce()
    {
        if (tuk.mood != null)
        {
            tuk.mood.StopMood();
            tuk.mood.PlayMood(MoodObj.MoodType.Happy, 2);
        }
    }

    /// <summary>
    /// Clears any lazy state first so a stopped worker resumes for the skill, then shows Cheer with
    /// no time limit until skill end replaces it.
    /// </summary>
    void OnPlayCheer()
    {
        ResetLazyState();
        if (tuk.mood != null)
        {
            tuk.mood.PlayMood(MoodObj.MoodType.Cheer, 0);
        }
    }


    int GetProcessStationLv()
    {
        return Singleton<FactoryModel>.Instance.GetProcessStationLv(factoryId, lineId, processId);
    }

    int GetProcessStationRise()
    {
        return Singleton<ProcessingStationLvTable>.Instance.GetTbInt(GetProcessStationLv().ToString(), "rise");
    }

    float GetProcessStationValueMultiPara()
    {
        // Reads an int column and widens it to float.
        return Singleton<ProcessStationTable>.Instance.GetTbInt(this.processId.ToString(), "valueMultiPara");
    }

    int GetProcessStationProbability()
    {
        return Singleton<ProcessingStationLvTable>.Instance.GetTbInt(GetProcessStationLv().ToString(), "probability");
    }

    float GetProcessStationMultiple()
    {
        return Singleton<ProcessingStationLvTable>.Instance.GetTbFloat(GetProcessStationLv().ToString(), "multiple");
    }


    GlobalConfig.PriceInfo GetProcessedProductPrice()
    {
        int rise = GetProcessStationRise();
        float valueMultiPara = GetProcessStationValueMultiPara();
        int probability = GetProcessStationProbability();
        float multiple = GetProcessStationMultiple();
        // curProductPrice is the price of the last product the tuk took in, so output price
        // follows input price.
        PriceInfo priceInfo = GlobalConfig.CalProcessedProductPrice(curProductPrice, valueMultiPara, rise, probability, multiple);

        if (Singleton<SkillManager>.Instance.IsInProcessSkill)
        {
            float price = priceInfo.price;
            price *= GlobalConfig.LeaderValueMultiPara;
            // Convert.ToInt32 rounds to nearest, ties to even: 150 at a multiplier of 1.5 becomes
            // 225.
            priceInfo.price = Convert.ToInt32(price);
        }
        return priceInfo;
    }



    public void Init(int factoryId, int lineId, int processId, List<Transform> LinePathObjs, Transform objParent)
    {
        this.factoryId = factoryId;
        this.lineId = lineId;
        this.processId = processId;
        this.LinePathObjs = LinePathObjs;
        this.objParent = objParent;
        // Start passes inputId to the Tuk, and CreateProduct spawns outputId.
        inputId = Singleton<ProcessStationTable>.Instance.GetTbInt(this.processId.ToString(), "input");
        outputId = Singleton<ProcessStationTable>.Instance.GetTbInt(this.processId.ToString(), "output");
    }

    void ResetBoredTime() {
        boredTime = 0;
    }

    void OnUpdateHandleBoredTime()
    {
        boredTime += Time.deltaTime;
        // Only reached while no skill is active; a product arriving also resets the counter, so
        // Bored shows after BoringTime seconds without input. Bored is the lowest mood, so MoodObj
        // drops it while any other mood plays.
        if (boredTime > GlobalConfig.BoringTime)
        {
            PlayBoredOnce();
            ResetBoredTime();
        }
    }


    void OnUpdateHandleLazyTime()
    {
        // lazyMaxTime is nonzero only in lazy stage 3, so this counts only then and ends the lazy
        // state after lazyMaxTime seconds.
        if (lazyMaxTime == 0)
        {
            return;
        }
        lazyTime += Time.deltaTime;
        if (lazyTime > lazyMaxTime)
        {
            ResetLazyState();
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (tuk == null)
        {
            return;
        }
        // C calls PlayLazy directly without setting lazyStage or lazyMaxTime, so neither the click
        // handler nor the lazy timer ends that mood.
        if (Input.GetKeyDown(KeyCode.C))
        {
            PlayLazy();
        }
        if (!Singleton<SkillManager>.Instance.IsInGlobalSkill && !Singleton<SkillManager>.Instance.IsInProcessSkill)
        {
            OnUpdateHandleBoredTime();
            OnUpdateHandleLazyTime();
        }
       


        //更新生产时间
        float curProcessSpeed = Singleton<LineSpeedManager>.Instance.GetProcessSpeed(factoryId, lineId, processId);
        // The cycle length is read once from the skeleton data and cached; makeTime 2 at process
        // speed 4 gives a time scale of 0.5.
        if (makeTime == 0)
        {
            makeTime = GetMakeTime();
        }
        tuk.SetTimeScale(makeTime / curProcessSpeed);


        //更新弹壳
        tuk.TukSkin = Singleton<LineSpeedManager>.Instance.GetProcessSkin(factoryId, lineId, processId);
    }

    float GetMakeTime()
    {
        // The cycle is the "idletomake" plus "make" durations; both animations must exist in the
        // skeleton data.
        float idleTime = this.tuk.skeletonAnimation.skeletonDataAsset.GetAnimationStateData().SkeletonData.FindAnimation("idletomake").Duration;
        float makingTime = this.tuk.skeletonAnimation.skeletonDataAsset.GetAnimationStateData().SkeletonData.FindAnimation("make").Duration;
        return idleTime + makingTime;

    }


    void PlayBoredOnce()
    {
        if (tuk.mood != null)
        {
            tuk.mood.PlayMood(MoodObj.MoodType.Bored, 2);
        }
    }

    string GetTukName()
    {
        return Singleton<ProcessStationTable>.Instance.GetTbStr(this.processId.ToString(), "tukName");
    }

    void CreateProduct(Vector2 pos)
    {
        TestProduct product = MonoSingleton<ProductCreator>.Instance.CreateProduct(outputId);
        // If objParent is not found in LinePathObjs the product starts from index 0.
        int pathIndex = 0;
        for (int i = 0; i < LinePathObjs.Count; i++)//这里记录是方便影响其他ui的位置
        {
            if (LinePathObjs[i] == this.objParent)
            {
                pathIndex = i;
                break;
            }
        }
        GlobalConfig.PriceInfo priceInfo = GetProcessedProductPrice();
        product.Price = priceInfo.price;
        product.curPathIndex = pathIndex;
        product.LinePathObjs = LinePathObjs;
        product.SetLineData(factoryId, lineId);

        product.speed = GetProductSpeed();
        product.gameObject.transform.position = pos;
        product.BeginMove();

        OnCreateProductFinish(priceInfo);//热气|懒惰 状态
        if (Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.ProductNumber))
        {

            // Both task commands run only when their task type is current, each sending TaskUpdate
            // from its callback.
            Singleton<CommandManager>.Instance.Execute<int>(new CreateProductCmd(), outputId, () =>
            {
                Singleton<MsgCenter>.Instance.Send(MsgType.TaskUpdate);
            });
        }
        if (Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.ProductPriceRecord))
        {
            // The record is passed as factoryId, lineId, outputId, price, in that order.
            List<int> datas = new List<int>();
            datas.Add(factoryId);
            datas.Add(lineId);
            datas.Add(outputId);
            datas.Add(priceInfo.price);
            Singleton<CommandManager>.Instance.Execute<List<int>>(new RecordProductPriceRecordCmd(), datas, () => { Singleton<MsgCenter>.Instance.Send(MsgType.TaskUpdate); });
        }


    }

    void ResetLazyState()
    {
        // Used to wake the worker, at skill start and when the lazy timer expires; it returns
        // every lazy counter to stage 0 and restarts bored time.
        if (tuk.mood != null)
        {
            tuk.mood.StopMood();
        }
        lazyStage = 0;
        lazyTime = 0;
        lazyMaxTime = 0;
        tuk.ResumeWork();
        ResetBoredTime();
    }

    void OnCreateProductFinish(GlobalConfig.PriceInfo priceInfo)
    {
        // No mood rolls happen while a skill runs, and lazyStage does not advance then.
        if (Singleton<SkillManager>.Instance.IsInGlobalSkill || Singleton<SkillManager>.Instance.IsInProcessSkill)
        {
            return;
        }
        if (priceInfo.isMultiple)
        {
            OnPlayHappyOnce();
        }
        // Each successful roll moves one stage: 0 plays Hot and goes to 1, 1 plays Tired and goes
        // to 2, 2 goes to 3 and turns lazy; at 3 nothing more happens until the worker is woken.
        if (IsProbabilityValid(GlobalConfig.LazyChance))
        {
            if (lazyStage == 0)
            {
                // PlayHotOnce and PlayTiredOnce advance the stage even when MoodObj drops the
                // icon, for example when Happy (90) from this product outranks Hot (80).
                PlayHotOnce();
                return;
            }
            else if (lazyStage == 1)
            {
                PlayTiredOnce();
                return;
            }
            else if (lazyStage == 2)
            {
                //懒惰
                lazyStage = 3;
                lazyMaxTime = UnityEngine.Random.Range(GlobalConfig.LazyTimeMin, GlobalConfig.LazyTimeMax);//1-20分钟后清除  
                PlayLazy();
            }
        }


    }


    void PlayLazy()
    {
        if (tuk.mood != null)
        {
            // The worker stops even if a higher mood keeps the Lazy icon from showing.
            tuk.StopWork();
            tuk.mood.PlayMood(MoodObj.MoodType.Lazy, 0);
            Singleton<MsgCenter>.Instance.Send(MsgType.PlayLazyMood);
        }
        
    }

    void PlayTiredOnce()
    {
        if (tuk.mood != null)
        {
            tuk.mood.PlayMood(MoodObj.MoodType.Tired, 2);
            lazyStage = 2;
        }
    }

    void PlayHotOnce()
    {
        if (tuk.mood != null)
        {
            tuk.mood.PlayMood(MoodObj.MoodType.Hot, 2);
            lazyStage = 1;
        }
    }



    float GetProductSpeed()
    {
        return 1;
    }

    /// <summary>
    /// Only takes effect when called before Start, which passes the value to the Tuk.
    /// </summary>
    public void SetSortingOrder(int sortOrderIndex)
    {
        tukSortOrderIndex = sortOrderIndex;
    }
}
