using UnityEngine;

/// <summary>
/// 卡片翻转动画 (CardItemUI): the flip itself runs on the card's TweenRotation.
/// </summary>
public class CardAnima : MonoBehaviour {
}
