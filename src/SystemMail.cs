/// <summary>
/// 系统消息邮件数据结构，表示一条邮件。
/// 作用：此类定义了邮件的各个属性，每条邮件包括邮件ID、邮件名、邮件内容、赠送东西的类型、赠送东西的数量、赠送东西的目标user等信息。
/// 信息流向类型：实体数据结构，仅用于数据表达，并通过序列化和反序列化在系统中传输邮件数据。
/// </summary>
public class SystemMail
{
    /// <summary>
    /// 消息ID
    /// </summary>
    public int id;

    /// <summary>
    /// 消息名
    /// </summary>
    public string name;

    /// <summary>
    /// 消息内容
    /// </summary>
    public string description;

    /// <summary>
    /// 是否通知（创建此消息时，是否在线或者通知了？）
    /// </summary>
    public bool isNotification;

    /// <summary>
    /// 消息文本
    /// </summary>
    public string text;

    /// <summary>
    /// 赠送东西的类型
    /// </summary>
    public string giftType;

    /// <summary>
    /// 赠送东西的数量
    /// </summary>
    public int giftCount;

    /// <summary>
    /// 赠送东西的目标user
    /// </summary>
    public string targetOpenId;

    /// <summary>
    /// 是否重要（登陆时是否弹窗通知）
    /// </summary>
    public bool isImportant;
}
