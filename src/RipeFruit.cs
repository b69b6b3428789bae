/*
 * Shows a ripe-fruit sprite for a numeric id, using a SeedType-to-sprite dictionary built in Awake
 * from the Inspector array. It follows the same scheme as Order_item and seed but uses
 * LAND_-prefixed types. Ids 1 to 9 select members in declaration order, any other id falls back to
 * LAND_BAI_CAI, and a type with no sprite leaves the renderer unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class RipeFruit : MonoBehaviour
{
    /// <summary>
    /// 节点精灵
    /// </summary>
    public RipeFruitSprite[] Sprites;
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
        for (int i = 0; i < Sprites.Length; i++)
        {
            // For a duplicated type, the first entry wins and later ones are ignored.
            if (!SpriteDic.ContainsKey(Sprites[i].seedType))
                SpriteDic.Add(Sprites[i].seedType, Sprites[i].fruitsprite);
        }
    }

    public void setFruitType(int id)
    {
        SeedType seedType = SeedType.LAND_BAI_CAI;
        switch (id)
        {
            case 1:
                seedType = SeedType.LAND_BAI_CAI;
                break;
            case 2:
                seedType = SeedType.LAND_FAN_QIE;
                break;
            case 3:
                seedType = SeedType.LAND_NAN_GUA;
                break;
            case 4:
                seedType = SeedType.LAND_LUO_BO;
                break;
            case 5:
                seedType = SeedType.LAND_YU_MI;
                break;
            case 6:
                seedType = SeedType.LAND_QIE_ZI;
                break;
            case 7:
                seedType = SeedType.LAND_XI_GUA;
                break;
            case 8:
                seedType = SeedType.LAND_PU_TAO;
                break;
            case 9:
                seedType = SeedType.LAND_CAO_MEI;
                break;
        }

        Spriteflower = seedType;
        // setFruitType throws if called before Awake has built SpriteDic.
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
        /// This nested enum is separate from the other SeedType enums; matching names do not make
        /// the values interchangeable.
        /// </summary>
        LAND_BAI_CAI, LAND_FAN_QIE, LAND_NAN_GUA, LAND_LUO_BO, LAND_YU_MI, LAND_QIE_ZI, LAND_XI_GUA, LAND_PU_TAO, LAND_CAO_MEI
    }

    //定义用于设置颜色的结构体
    [System.Serializable]
    public struct RipeFruitSprite
    {
        public SeedType seedType;
        public Sprite fruitsprite;
    }
}
