/*
 * Keeps four speed multipliers that LineSpeedManager reads, and switches them as skill start and
 * stop messages arrive from MsgCenter. Flags record which of the pack, trans, process and global
 * skills is on, so stopping one restores the value the others still call for. Init must run before
 * these messages are sent; GameManager.InitGame calls it.
 */
using Runtime.Modules;

/// <summary>
/// 技能管理器
/// </summary>
public class SkillManager : Singleton<SkillManager>
{
    /// <summary>
    /// 传送带搬运工的速度
    /// </summary>
    public float TransSpeed = 1f;

    /// <summary>
    /// 传送带搬运工工作速度
    /// </summary>
    public float TransWorkerSpeed = 1f;

    /// <summary>
    /// 打包机的速度
    /// </summary>
    public float ProductMoveSpeed = 1f;

    /// <summary>
    /// 加工机速度
    /// </summary>
    public float ProcessSpeed = 1f;


        /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        RegisterMsg();
    }

    /// <summary>
    /// 注册消息 用于技能监听消息判断技能暂停状态
    /// </summary>
    private void RegisterMsg()
    {
        // Each of the four skills registers a start handler and a stop handler.
        Singleton<MsgCenter>.Instance.Register(MsgType.RequireStartProcessSkill, OnStartProcessSkill);
        Singleton<MsgCenter>.Instance.Register(MsgType.RequireStopProcessSkill, OnStopProcessSkill);

        Singleton<MsgCenter>.Instance.Register(MsgType.RequireStartTransSkill,OnStartTransSkill);
        Singleton<MsgCenter>.Instance.Register(MsgType.RequireStopTransSkill,OnStopTransSkill);

        Singleton<MsgCenter>.Instance.Register(MsgType.RequireStartPackSkill,OnStartPackSkill);
        Singleton<MsgCenter>.Instance.Register(MsgType.RequireStopPackSkill,OnStopPackSkill);

        Singleton<MsgCenter>.Instance.Register(MsgType.RequireStartGlobalSkill,OnStartGlobalSkill);
        Singleton<MsgCenter>.Instance.Register(MsgType.RequireStopGlobalSkill,OnStopGlobalSkill);
    }

    /// <summary>
    /// 是否正在使用包装机技能
    /// </summary>
    public bool IsInPackSkill => _isInPackSkill;

    /// <summary>
    /// 是否正在使用queen技能 
    /// </summary>
    public bool IsInTransSkill => _isInTransSkill;


    /// <summary>
    /// 是否正在使用加工机技能
    /// </summary>
    public bool IsInProcessSkill => _isInProcessSkill;
    
    /// <summary>
    /// 是否正在使用全局技能
    /// </summary>
    public bool IsInGlobalSkill => _isInGlobalSkill ;

    private bool _isInPackSkill;
    private bool _isInTransSkill;
    private bool _isInProcessSkill;

    private bool _isInGlobalSkill;

    #region 技能消息

    private void OnStartPackSkill()
    {
        _isInPackSkill = true;
        // This sets an absolute value, not a product, so starting the pack skill while the global
        // skill runs leaves ProductMoveSpeed at 2, not 4.
        ProductMoveSpeed = 2f;
    }

    private void OnStopPackSkill()
    {
        _isInPackSkill = false;
        // The global skill's doubling stays while it runs.
        ProductMoveSpeed = _isInGlobalSkill ? GlobalConfig.FeverSpeedMultiPara : 1f;
    }
    
    private void OnStartGlobalSkill()
    {
        _isInGlobalSkill = true;
        // Multiplies what is already there, so a running trans skill's TransSpeed of 5 becomes 10
        // and the pack skill's 2 becomes 4.
        ProductMoveSpeed = GlobalConfig.FeverSpeedMultiPara * ProductMoveSpeed;
        ProcessSpeed = GlobalConfig.FeverSpeedMultiPara * ProcessSpeed;
        TransSpeed = GlobalConfig.FeverSpeedMultiPara * TransSpeed;
        TransWorkerSpeed = GlobalConfig.FeverSpeedMultiPara * TransWorkerSpeed;
        // Sent after the speeds are updated.
        Singleton<MsgCenter>.Instance.Send(MsgType.FactoryGlobalSkillStart);
    }

    private void OnStopGlobalSkill()
    {
        _isInGlobalSkill = false;
        // Back to 1, or to the boost of a station skill still running.
        ProductMoveSpeed = _isInPackSkill ? 2f : 1f;
        ProcessSpeed = _isInProcessSkill ? 1.5f : 1f;
        TransSpeed = _isInTransSkill ? 5f : 1f;
        TransWorkerSpeed = _isInTransSkill ? 2f : 1f;
        // Sent after the speeds are back to their station-skill or base values.
        Singleton<MsgCenter>.Instance.Send(MsgType.FactoryGlobalSkillStop);
    }
    private void OnStartTransSkill()
    {
        _isInTransSkill = true;
        TransSpeed = 5f;
        TransWorkerSpeed = 2f;
    }
    
    private void OnStopTransSkill()
    {
        _isInTransSkill = false;
        // FeverSpeedMultiPara is 2, so a trans skill ending under the global skill drops
        // TransSpeed from 5 to 2 and leaves TransWorkerSpeed at 2.
        TransSpeed = _isInGlobalSkill ? GlobalConfig.FeverSpeedMultiPara : 1f;
        TransWorkerSpeed = _isInGlobalSkill ? GlobalConfig.FeverSpeedMultiPara : 1f;
    }
    
    private void OnStartProcessSkill()
    {
        _isInProcessSkill = true;
        // GetProcessSpeed divides by this, so a 3-second process takes 2 seconds.
        ProcessSpeed = 1.5f;
    }

    private void OnStopProcessSkill()
    {
        _isInProcessSkill = false;
        ProcessSpeed = _isInGlobalSkill ? GlobalConfig.FeverSpeedMultiPara : 1f;
    }
    #endregion
   
}
