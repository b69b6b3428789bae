/*
 * Shows a seed sprite for a numeric id, using the same id-to-type mapping as Order_item but with
 * its own nested SeedType enum. Awake fills the type-to-sprite dictionary from the Inspector
 * array, so setSeedType needs Awake to have run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class seed : MonoBehaviour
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


   //要在方法创建之前创建字典，不然空指针异常
    void Awake()
    {
        SpriteDic = new Dictionary<SeedType, Sprite>();
        for(int i = 0; i < Sprites.Length; i++)
        {
            // When a type appears twice, the first sprite is kept.
            if(!SpriteDic.ContainsKey(Sprites[i].seedType))
                SpriteDic.Add(Sprites[i].seedType, Sprites[i].seedsprite);
        }
    }

    public void setSeedType(int id)
    {
        // This is the fallback for ids outside 1 to 9, so id 0 shows BAI_CAI.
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
        // A type with no assigned sprite leaves the current sprite in place.
        if (SpriteDic.ContainsKey(seedType))
        {
            spriteCompent.sprite = SpriteDic[seedType];
        }
    }

    /// <summary>
    /// 节点类型
    /// </summary>
    public enum SeedType
    {
        /// <summary>
        /// Declaration order matters: id n selects the member at index n-1.
        /// </summary>
        BAI_CAI,FAN_QIE,NAN_GUA,LUO_BO,YU_MI,QIE_ZI,XI_GUA,PU_TAO,CAO_MEI
    }

    //定义用于设置颜色的结构体
    [System.Serializable]
    public struct SeedSprite
    {
        public SeedType seedType;
        public Sprite seedsprite;
    }
}
