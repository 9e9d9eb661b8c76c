using UnityEngine;

/// <summary>
/// Plain role data; price and attributes are strings, so callers convert them as needed.
/// </summary>
public class RoleModel {

	/// <summary>
	/// ID
	/// </summary>
	public int ID;
	
	/// <summary>
	/// 名称
	/// </summary>
	public string name;
	
	/// <summary>
	/// 价格
	/// </summary>
	public string price;
	
	/// <summary>
	/// 技能
	/// </summary>
	public string skill;

    public string description;
	
	/// <summary>
	/// 属性1
	/// </summary>
	public string attr1;
	
	/// <summary>
	/// 属性2
	/// </summary>
	public string attr2;
	
	/// <summary>
	/// 属性3
	/// </summary>
	public string attr3;
	
	/// <summary>
	/// 属性4
	/// </summary>
	public string attr4;
	
	/// <summary>
	/// 属性5
	/// </summary>
	public string attr5;
}
