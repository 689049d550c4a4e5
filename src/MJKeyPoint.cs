/*
 * Holds scene anchor transforms assigned in the inspector, grouped by layout purpose, for other
 * scripts to place cards and effects; it runs no logic itself.
 */
using UnityEngine;

public class MJKeyPoint : MonoBehaviour {

	public Transform[] DeskInitPoint;//牌桌上发圈牌
	public Transform[] PlayerHandPoint;//发手牌
	public Transform[] PlayerDachuPoint;//打出的牌（第一张牌位置）
	public Transform[] PlayerDaopuPoint;//倒扑（开始位置父节点）
    public Transform[] EffectPoint;//中间特效（总数为角色数，别的位置默认为空）
    public Transform[] AniMidPoint;//胡牌时两行特效锅（总数为角色数，别的位置默认为空）
}
