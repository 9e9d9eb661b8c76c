public enum ActiveValueSrcID {
    每日首次登录 = 1,
    成功签到一次,
    参与打怪兽活动一次,
    每进行一次升级,
    每进行一局游戏,
    每消费一次钻石,
}
