using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class UIIconAllChanger : MonoBehaviour
{
    [System.Serializable]
    public class Changer
    {
        [SerializeField]
        public Object mAtlas;

        [SerializeField]
        public string mSpriteName;

        [SerializeField]
        public List<UISprite> Icons;

        /// <summary>
        /// Passes the same sprite name and atlas to each sprite in Icons, in list order, so the
        /// whole group switches together.
        /// </summary>
        public void OnChangeSpriteName(string spriteName, INGUIAtlas atlas)
        {
            for (int i = 0; i < Icons.Count; i++)
            {
                Icons[i].SetSpriteNameEx(spriteName, atlas);
            }
        }
    }

    [SerializeField]
    public List<Changer> Changers;

    /// <summary>
    /// The index must lie within Changers, or the list indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public void OnChangeSpriteName(int index, string spriteName, INGUIAtlas atlas)
    {
        Changers[index].OnChangeSpriteName(spriteName, atlas);
    }

    public void RemoveElement(int index)
    {
        Changers.RemoveAt(index);
    }

    /// <summary>
    /// Creates Changers on first use, so adding works even when the list was never set.
    /// </summary>
    public void AddElement()
    {
        if (Changers == null)
        {
            Changers = new List<Changer>();
        }

        // Starting Icons empty lets AddChangerSprite and OnChangeSpriteName use it at once.
        Changers.Add(new Changer { Icons = new List<UISprite>() });
    }

    /// <summary>
    /// Adds an empty slot that holds no sprite until one is assigned.
    /// </summary>
    public void AddChangerSprite(int index)
    {
        Changers[index].Icons.Add(null);
    }        
}
