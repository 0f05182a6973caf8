/*
 * Stores named sprites in a ScriptableObject list and looks them up by name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace cs
{
    [System.Serializable]
    public class SpriteDesc
    {
        public string strName;
        public Sprite  sprite;
    }

    public class SpriteGroup : ScriptableObject
    {
        public List<SpriteDesc> arrSprites = new List<SpriteDesc>();

        //---------------------------------------------------------------------
        public Sprite FindSprite(string a_strName)
        {
            // Linear search that returns the first match, or null when no entry has that name.
            // Because AddSprite does not check for duplicates, the earliest entry with a name
            // wins.
            for(int n = 0;n < arrSprites.Count;++n)
            {
                if(arrSprites[n].strName == a_strName)
                {
                    return arrSprites[n].sprite;
                }
            }
            return null;
        }

        //---------------------------------------------------------------------
        public void AddSprite(string a_strName, Sprite a_sprite)
        {
            SpriteDesc spriteDesc = new SpriteDesc();
            spriteDesc.strName = a_strName;
            spriteDesc.sprite = a_sprite;

            arrSprites.Add(spriteDesc);
        }
    }
}
