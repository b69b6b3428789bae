/*
 * Shows one order entry by mapping a numeric id to a SeedType sprite and filling count text and
 * progress images. It serves both the grid tile (setOrderNum) and the dialog row
 * (setOrderDialogListNum). Awake builds the SeedType-to-sprite dictionary from the Inspector
 * array, so setSeedType only works after Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Order_item : MonoBehaviour
{
    /// <summary>
    /// 节点精灵
    /// </summary>
    public SeedSprite[] Sprites;
    /// <summary>
    /// 字典
    /// </summary>
    public Dictionary<SeedType, Sprite> SpriteDic;
    /// <summary>
    /// 当前精灵类型
    /// </summary>
    public SeedType Spriteflower;
    /// <summary>
    /// 节点图片组件
    /// </summary>
    public SpriteRenderer spriteCompent;

    // 节点数量文本
    public Text orderNumTv;
    /// <summary>
    /// The full bar, shown once the target is reached.
    /// </summary>
    public Image orderProGreed;
    /// <summary>
    /// The partly filled bar, shown while the count is below the target.
    /// </summary>
    public Image orderProRed;

    // 列表
    public Text orderNameDialogTv;
    public Text orderNumDialogTv;
    /// <summary>
    /// The progress fill for the dialog row.
    /// </summary>
    public Image orderProDialogGreed;

    //要在方法创建之前创建字典，不然空指针异常
    void Awake()
    {
        SpriteDic = new Dictionary<SeedType, Sprite>();
        // When two entries share a SeedType, the first one is kept and later ones are skipped,
        // which avoids an exception from Add.
        for (int i = 0; i < Sprites.Length; i++)
        {
            if (!SpriteDic.ContainsKey(Sprites[i].seedType))
                SpriteDic.Add(Sprites[i].seedType, Sprites[i].seedsprite);
        }
    }

    public void setSeedType(int id)
    {
        // This is the default for ids outside 1 to 9, so id 0 or id 10 both show BAI_CAI.
        SeedType seedType = SeedType.BAI_CAI;
        switch (id)
        {
            case 1:
                seedType = SeedType.BAI_CAI;
                break;
            case 2:
                seedType = SeedType.FAN_QIE;
                break;
            case 3:
                seedType = SeedType.NAN_GUA;
                break;
            case 4:
                seedType = SeedType.LUO_BO;
                break;
            case 5:
                seedType = SeedType.YU_MI;
                break;
            case 6:
                seedType = SeedType.QIE_ZI;
                break;
            case 7:
                seedType = SeedType.XI_GUA;
                break;
            case 8:
                seedType = SeedType.PU_TAO;
                break;
            case 9:
                seedType = SeedType.CAO_MEI;
                break;
        }
      
        Spriteflower = seedType;
        // If no sprite was assigned for the type, the renderer keeps the sprite it already has.
        if (SpriteDic.ContainsKey(seedType))
        {
            spriteCompent.sprite = SpriteDic[seedType];
        }
    }

    public void setOrderNum(int ownNum, int targetNum)
    {
        // Example: own 3 of target 1 gives a green 3, a brown /1 and the green bar. Own 1 of
        // target 3 gives a red 1 and the red bar filled to 0.333.
        if (ownNum >= targetNum)
        {
            orderNumTv.text = "<color=#46CD81>" + ownNum+"</color>"+ "<color=#B9622A>/" + targetNum+"</color>";
            orderProGreed.gameObject.SetActive(true);
            orderProRed.gameObject.SetActive(false);
        }
        else
        {
            orderNumTv.text = "<color=#DB3D3D>" + ownNum + "</color>" + "<color=#B9622A>/" + targetNum + "</color>";

            orderProGreed.gameObject.SetActive(false);
            orderProRed.gameObject.SetActive(true);
            // The float cast avoids integer division, which would give 0 for any ownNum below
            // targetNum.
            orderProRed.fillAmount = (float)ownNum / targetNum;
        }
    }

    public void setOrderDialogListNum(int ownNum, int targetNum, string name)
    {
        orderNameDialogTv.text = name;
        orderNumDialogTv.text = ownNum + "/" + targetNum;

        // The ratio is not clamped here, so own 2 of target 1 gives 2. Image.fillAmount limits the
        // value to the range 0 to 1 itself.
        orderProDialogGreed.fillAmount = (float)ownNum / targetNum;
    }

    /// <summary>
    /// 节点类型
    /// </summary>
    public enum SeedType
    {
        /// <summary>
        /// setSeedType maps id n to the member at index n-1, so id 1 gives BAI_CAI and id 9 gives
        /// CAO_MEI.
        /// </summary>
        BAI_CAI, FAN_QIE, NAN_GUA, LUO_BO, YU_MI, QIE_ZI, XI_GUA, PU_TAO, CAO_MEI
    }

    //定义用于设置颜色的结构体
    [System.Serializable]
    public struct SeedSprite
    {
        public SeedType seedType;
        public Sprite seedsprite;
    }
}
