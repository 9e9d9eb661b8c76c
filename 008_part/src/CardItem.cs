public class CardItem {
    public int id = 0;
    public int itemId = 0;
    public int count = 0;
    public Item item = null;
    public float rate = 0f;

    public void Parse() {
        item = ItemManager.instance.CloneItem(itemId, count);
    }
}
