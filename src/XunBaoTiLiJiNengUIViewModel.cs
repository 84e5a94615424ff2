/*
 * Uses the XunBaoJiNengItemUIViewModel behaviour unchanged and needs an XunBaoJiNengItemUIView.
 */
using UnityEngine;

[RequireComponent(typeof(XunBaoJiNengItemUIView))]
public class XunBaoTiLiJiNengUIViewModel : XunBaoJiNengItemUIViewModel {
}
