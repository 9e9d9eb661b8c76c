/*
 * Plain data record for one store entry: icon names, a string price, title and description.
 */
using System;

public class StoreItemModel
{

    public int ID;
    public String bigIconName;
    public String smallIconName;
    public String price;
    public String title;
    public String description;
    public String buttonIconName;
}
