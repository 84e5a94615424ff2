/*
 * Subclass of WSPRoleZhuangTaiBase with no members of its own.
 */
using UnityEngine;

public class WSPRoleFeverZhuangTai : WSPRoleZhuangTaiBase
{

}
