/*
 * Loads a platform-specific XML store table from Resources and turns each child of the items node
 * into a StoreItemModel with seven attributes copied over. The returned list keeps document order.
 */
using UnityEngine;
using LitJson;
using System.Xml;
using System.Collections.Generic;

public class ParserUtil {

    public List<StoreItemModel> parserStoreItems()
    {
        TextAsset asset=null;
        // iOS builds read the store-vios asset and other builds read store, so both assets must
        // share the same itemslist/items layout.
        if (DataController.IsIos)
        {
            Debug.LogError("do it");
             asset = Resources.Load("data/store-vios", typeof(TextAsset)) as TextAsset;
           
        }
        else
        {
             asset = Resources.Load("data/store", typeof(TextAsset)) as TextAsset;
        
        }
  
              

          XmlDocument doc = new XmlDocument(); 
          // If Resources.Load finds no asset, asset is null and reading its text throws here.
          // LoadXml also throws on malformed XML.
          doc.LoadXml(asset.text);
          XmlNode rootNode = doc.SelectSingleNode("itemslist");

          XmlNode itemsNode = rootNode.SelectSingleNode("items");
          XmlNodeList itemsNodeList = itemsNode.ChildNodes;
          List<StoreItemModel> list = new List<StoreItemModel>();
          StoreItemModel model = null;

          // Using XmlElement as the loop type casts every child node, so a comment or text node
          // inside items throws InvalidCastException.
          foreach (XmlElement xmlitem in itemsNodeList)
          {
              XmlAttributeCollection tageAttritubes = xmlitem.Attributes;
              model = new StoreItemModel();
              // GetNamedItem returns null for a missing attribute, so every attribute read below
              // is required, and id must parse as an int.
              int id = int.Parse(tageAttritubes.GetNamedItem("id").Value);
              model.ID = id;
              string bigIconName = tageAttritubes.GetNamedItem("bigspriteName").Value;
              model.bigIconName = bigIconName;
              string smallIconName = tageAttritubes.GetNamedItem("smallspriteName").Value;
              model.smallIconName = smallIconName;
              string price = tageAttritubes.GetNamedItem("price").Value;
              model.price = price;
              string title = tageAttritubes.GetNamedItem("title").Value;
              model.title = title;
              string description = tageAttritubes.GetNamedItem("description").Value;
              model.description = description;
              string buttonIconName = tageAttritubes.GetNamedItem("buttonspriteName").Value;
              model.buttonIconName = buttonIconName;
              list.Add(model);

          }
          return list;

    }
}
