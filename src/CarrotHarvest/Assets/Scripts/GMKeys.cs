using UnityEngine;
using PlayerDefine;

public class GMKeysOld
{

}
