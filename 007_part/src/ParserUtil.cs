using UnityEngine;
using System.Collections.Generic;
using System.Xml ;


/// <summary>
/// Reads two XML text assets from Resources into model lists: roles from data/roles and store items
/// from data/store. Each method loads its asset, parses it with XmlDocument, walks the children of
/// itemslist/items, and copies named attributes into one new model per element, in document order.
/// The methods share no state and can be called in any order.
/// </summary>
public class ParserUtil  {
    
    /// <summary>
    /// 解析角色资料
    /// </summary>
    /// <returns>____注意:字符串属性不能Trim()____</returns>
    public List<RoleModel> parserRoles() {
        // Resources.Load returns null when no text asset exists at this path, and reading text
        // from null then throws.
        TextAsset textAsset = Resources.Load("data/roles", typeof(TextAsset)) as TextAsset;
        XmlDocument doc = new XmlDocument();
        // With no resolver, references in the text to external DTDs or entities are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(textAsset.text);
        // The root element must be itemslist with an items child; otherwise SelectSingleNode
        // yields null and the chained call throws.
        XmlNode xn = doc.SelectSingleNode("itemslist").SelectSingleNode("items");
        XmlNodeList xnl = xn.ChildNodes;

        List<RoleModel> roleModels = new List<RoleModel>();
        RoleModel roleModel = null;
        // The cast in foreach requires every child of items to be an element; a comment node among
        // them throws InvalidCastException.
        foreach (XmlElement xe in xnl)
        {
            XmlAttributeCollection xeattr = xe.Attributes;
            // A fresh model per element; reusing one instance would make every list entry the same
            // object.
            roleModel = new RoleModel();

            // Every attribute read here must be present, because GetNamedItem returns null for a
            // missing one and reading Value then throws; id must also parse as an int, so "3"
            // gives 3 and "a" throws FormatException.
            int id = int.Parse(xeattr.GetNamedItem("id").Value);  
            roleModel.ID = id;

            string name = xeattr.GetNamedItem("name").Value;
            roleModel.name = name;

            string price = xeattr.GetNamedItem("price").Value;
            roleModel.price = price;

            string skill = xeattr.GetNamedItem("skill").Value;
            roleModel.skill = skill;

            string description = xeattr.GetNamedItem("description").Value;
            roleModel.description = description;

            string attr1 = xeattr.GetNamedItem("attr1").Value;
            roleModel.attr1 = attr1;

            string attr2 = xeattr.GetNamedItem("attr2").Value;
            roleModel.attr2 = attr2;

            string attr3 = xeattr.GetNamedItem("attr3").Value;
            roleModel.attr3 = attr3;

            string attr4 = xeattr.GetNamedItem("attr4").Value;
            roleModel.attr4 = attr4;

            string attr5 = xeattr.GetNamedItem("attr5").Value;
            roleModel.attr5 = attr5;

            roleModels.Add(roleModel);
        }

        return roleModels;
    }

    /// <summary>
    /// 解析商店物体资料
    /// </summary>
    /// <returns>____注意:字符串属性不能Trim()____</returns>
    public List<StoreItemModel> parserStoreItems() {
        TextAsset textAsset = Resources.Load("data/store", typeof(TextAsset)) as TextAsset;
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml( textAsset.text);
        XmlNode xn = doc.SelectSingleNode("itemslist").SelectSingleNode("items");
        XmlNodeList xnl = xn.ChildNodes;

        List<StoreItemModel> storeItems = new List<StoreItemModel>();
        StoreItemModel storeItemModel = null;
        foreach (XmlElement xe in xnl)
        {
            XmlAttributeCollection xeattr = xe.Attributes;
            storeItemModel = new StoreItemModel();

            // The same attribute rules hold as for roles: a missing attribute or a non-integer id
            // throws.
            int id = int.Parse(xeattr.GetNamedItem("id").Value);
            storeItemModel.ID = id;

            string bigspriteName = xeattr.GetNamedItem("bigspriteName").Value;
            storeItemModel.bigspriteName = bigspriteName;

            string smallspriteName = xeattr.GetNamedItem("smallspriteName").Value;
            storeItemModel.smallspriteName = smallspriteName;

            string price = xeattr.GetNamedItem("price").Value; 
            storeItemModel.price = price;

            string title = xeattr.GetNamedItem("title").Value; 
            storeItemModel.title = title;

            string description = xeattr.GetNamedItem("description").Value; 
            storeItemModel.description = description;

            string buttonspriteName = xeattr.GetNamedItem("buttonspriteName").Value; 
            storeItemModel.buttonspriteName = buttonspriteName;

            storeItems.Add(storeItemModel);
        }

        

        return storeItems;
    }


}
