/*
 * Plain data holder for one card: an isInfoLoaded flag, ID, rarity, rating, role, name, three
 * sprites, and six string fields each paired with a matching _name string. It contains no logic.
 */
using UnityEngine;

public class CardInfo
{
	public bool isInfoLoaded;
	public int ID;
	public Card.E_CARD_RARITY rarity;

	public string rating;
	public string role;
	public string name;
	public Sprite spr_club;
	public Sprite spr_country;
	public Sprite spr_player;
	public string pac_div;
	public string sho_han;
	public string pas_kic;
	public string dri_ref;
	public string def_spe;
	public string phy_pos;
	public string pac_div_name;
	public string sho_han_name;
	public string pas_kic_name;
	public string dri_ref_name;
	public string def_spe_name;
	public string phy_pos_name;

}
