/*
 * Stores one block's position, its number and an upgrade flag. ReadXml reads back the attribute
 * names that WriteXml writes.
 */
using System;
using System.Xml;

public class _2048BlockSaveData
{
	public int m_blockPosNum = 0;
	/// <summary>
	/// A new block starts at 2 until ReadXml sets it.
	/// </summary>
	public int m_2048Num = 2;
	public Byte m_bIsAlreadyUpgradeSkill = 0;

	public _2048BlockSaveData()
	{
	}

	public void ReadXml(XmlNode element)
	{
		XMLRead.GetAttribute(element, "blockPosNum", out m_blockPosNum);
		XMLRead.GetAttribute(element, "_2048Num", out m_2048Num);
		XMLRead.GetAttribute(element, "IsAleadyUpgrade", out m_bIsAlreadyUpgradeSkill);
	}

	public void WriteXml(XMLReadWriter loader, XmlElement parentElement)
	{
		// The element name gets a "_" prefix because XML names cannot start with a digit, so
		// position 7 is written as "_7".
		XmlElement ItemListElement = loader.CreateElement(parentElement, "_" + m_blockPosNum.ToString());
		ItemListElement.SetAttribute("blockPosNum", m_blockPosNum.ToString() );
		ItemListElement.SetAttribute("_2048Num", m_2048Num.ToString() );
		// The byte flag is written as decimal text, such as "1".
		ItemListElement.SetAttribute("IsAleadyUpgrade", m_bIsAlreadyUpgradeSkill.ToString());
	}
}
