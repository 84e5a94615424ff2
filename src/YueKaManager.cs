/*
 * MonoBehaviour with no members and no behaviour of its own.
 */
using UnityEngine;
using BrireRel;

public class YueKaManager : MonoBehaviour
{
}
