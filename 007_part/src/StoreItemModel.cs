/*
 * Holds data for one store entry: sprite names, price, title and description.
 */
using UnityEngine;

public class StoreItemModel {
    public int ID;
    public string bigspriteName;
    public string smallspriteName;
    public string price;
    public string title;
    public string description;
    public string buttonspriteName;
}
