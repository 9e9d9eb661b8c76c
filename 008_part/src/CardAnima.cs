using UnityEngine;

/// <summary>
/// 卡片翻转动画 (CardItemUI): 翻转本身由卡片的TweenRotation执行
/// </summary>
public class CardAnima : MonoBehaviour {
}
