using UnityEngine;
using UnityEngine.UI;

public class WareItem : MonoBehaviour
{
	// 图片按 id 排列，作物 id 1–9
	public Sprite[] fruitSprites;
	public Sprite[] seedSprites;
	public Sprite[] jsjSprites;
	public SpriteRenderer spriteCompent;
	public Text wareNumTv;

	public void setFruitType(int id)
	{
		setSprite(fruitSprites, id);
	}

	public void setSeedType(int id)
	{
		setSprite(seedSprites, id);
	}

	public void setJsjType(int id)
	{
		setSprite(jsjSprites, id);
	}

	public void setWareNum(int num)
	{
		wareNumTv.text = num.ToString();
	}

	public void setGoodsNum(string num)
	{
		wareNumTv.text = num;
	}

	// Needs no Awake, so it also works inside a dialog that is not shown yet. Ids outside the
	// list fall back to the first sprite, as seed and RipeFruit do.
	private void setSprite(Sprite[] sprites, int id)
	{
		spriteCompent.sprite = sprites[id > 0 && id <= sprites.Length ? id - 1 : 0];
	}
}
