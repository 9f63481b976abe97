/*
 * Gathers one item description from one of four table records: weapon, armor, material or
 * supplies. Each SetData overload copies only the fields for that kind, leaves the others at their
 * defaults, and looks up the type info from ItemManager by eItemType. ATB strings pass through
 * AddATB, which turns "USE" into the bIsUseItem flag instead of listing it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ITEM_INFO
{
	public int					ItemUnique		= 0;
	
	public eITEM_TYPE			eItemType		= eITEM_TYPE.NONE;

	public int					TextKey			= 0;
	
	public string				ImgCode			= string.Empty;
	public List< string >		listATB			= new List< string >();

	public long					SelMoney		= 0;

	public int					ItemGroupUnique	= 0;

	/// <summary>
	/// Stack limit: 1 for weapons and armor, 2100000000 for materials and supplies.
	/// </summary>
	public int					MaxCount		= 0;

	public ITEM_TYPE_INFO		ItemTypeInfoData;

	// Weapon
	// Armor
	public int					Defence			= 0;
	public int					MagicDefence	= 0;
	public long					AddHP			= 0;

	public int					Damage			= 0;
	public int					CriticalDamage	= 0;
	public float				AttackSpeed		= 0.0f;
	public float				AttackRange		= 0.0f;
	public float				AttackDelay		= 0.0f;

	public string				AttackTypeCode	= string.Empty;
	public string				bulletImgCode	= string.Empty;

	public ATTACK_TYPE_INFO		AttackTypeInfo;


	// Supplies
	public int					MinProductLevel			= 0;
	public eSUPPLIES_TYPE		eSuppliesType			= eSUPPLIES_TYPE.NONE;
	public int					Param1					= 0;
	public int					Param2					= 0;

	public bool					bIsUseItem				= false;


	/// <summary>
	/// Weapons carry one ATB string and the attack fields; the armor and supplies fields keep their
	/// defaults.
	/// </summary>
	public void SetData( ITEM_WEAPON weaponData )
	{
		ItemUnique			= weaponData.ItemUnique;		
		TextKey				= weaponData.TextKey;
		eItemType			= weaponData.eItemType;
		
		Damage				= weaponData.Damage;
		CriticalDamage		= weaponData.CriticalDamage;
		AttackSpeed			= weaponData.AttackSpeed;
		AttackRange			= weaponData.AttackRange;
		AttackDelay			= weaponData.AttackDelay;
		AttackTypeCode		= weaponData.AttackTypeCode;

		AddATB( weaponData.ATB );

		ImgCode				= weaponData.ImgCode;
		SelMoney			= weaponData.SelMoney;

		bulletImgCode		= weaponData.bulletImgCode;

		ItemGroupUnique		= weaponData.ItemGroupUnique;

		AttackTypeInfo		= weaponData.m_attackTypeInfo;
		MaxCount			= 1;

		ItemTypeInfoData	= CSingleton<ItemManager>.Instance.GetItemTypeInfoData( eItemType );
	}

	/// <summary>
	/// Armor copies defence and HP only; no ATB and no attack fields are set.
	/// </summary>
	public void SetData( ITEM_ARMOR armorData )
	{
		ItemUnique			= armorData.ItemUnique;		
		TextKey				= armorData.TextKey;
		eItemType			= armorData.eItemType;

		Defence				= armorData.Defence;
		MagicDefence		= armorData.MagicDefence;
		AddHP				= armorData.AddHP;

		ImgCode				= armorData.ImgCode;
		SelMoney			= armorData.SelMoney;

		ItemGroupUnique		= armorData.ItemGroupUnique;

		MaxCount			= 1;

		ItemTypeInfoData	= CSingleton<ItemManager>.Instance.GetItemTypeInfoData( eItemType );
	}

	public void SetData( ITEM_MATERIAL material )
	{
		ItemUnique			= material.ItemUnique;		
		TextKey				= material.TextKey;
		eItemType			= material.eItemType;

		ImgCode				= material.ImgCode;
		
		SelMoney			= material.SelMoney;

		MaxCount			= 2100000000;

		ItemTypeInfoData	= CSingleton<ItemManager>.Instance.GetItemTypeInfoData( eItemType );
	}

	/// <summary>
	/// Supplies add every entry of their ATB list in order, each through AddATB.
	/// </summary>
	public void SetData( ITEM_SUPPLIES material )
	{
		ItemUnique			= material.ItemUnique;		
		TextKey				= material.TextKey;

		eItemType			= material.eItemType;

		ImgCode				= material.ImgCode;
		MaxCount			= 2100000000;		
		MinProductLevel		= material.MinProductLevel;
		eSuppliesType		= material.eSuppliesType;
		Param1				= material.Param1;
		Param2				= material.Param2;

		for ( int index = 0; index < material.listATB.Count; index++ )
		{
			AddATB( material.listATB[ index ] );
		}

		ItemTypeInfoData	= CSingleton<ItemManager>.Instance.GetItemTypeInfoData( eItemType );
	}

	/// <summary>
	/// "USE" only sets the flag; any other string, duplicates included, is appended to listATB.
	/// </summary>
	public void AddATB( string atb )
	{
		if ( atb == "USE" )
		{
			bIsUseItem = true;
		}
		else
		{
			listATB.Add( atb );
		}
	}
	
	/// <summary>
	/// The name comes from the ITEM_INFO text table by TextKey.
	/// </summary>
	public string GetItemName()
	{
		return CSingleton<TextManager>.Instance.GetText( eTEXT.ITEM_INFO , TextKey );
	}
}
