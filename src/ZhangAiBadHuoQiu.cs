/*
 * A bad fireball obstacle that adds nothing to its base class.
 */
using UnityEngine;

public class ZhangAiBadHuoQiu : DongTaiZhangAiManagerBase
{
    
}
