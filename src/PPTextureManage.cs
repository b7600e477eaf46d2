using System;
using System.Collections.Generic;
using UnityEngine;

namespace CommonWorkFlow
{
    /// <summary>
    /// Keeps the sprites of packed atlas folders under Resources, found by sprite name. A folder is
    /// loaded once.
    /// </summary>
    [Serializable]
    public class PPTextureManage
    {
        private Dictionary<string, Dictionary<string, Sprite>> m_AtlasDic = new Dictionary<string, Dictionary<string, Sprite>>();

        public void LoadAtlasSprite(string folder)
        {
            if (m_AtlasDic.ContainsKey(folder))
                return;

            Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
            foreach (Sprite sprite in Resources.LoadAll<Sprite>(folder))
            {
                if (sprite != null && !sprites.ContainsKey(sprite.name))
                {
                    sprites.Add(sprite.name, sprite);
                }
            }
            m_AtlasDic.Add(folder, sprites);
        }

        /// <summary>
        /// One sprite of a folder, or null when the folder has none by that name.
        /// </summary>
        public Sprite LoadAtlasSprite(string folder, string name)
        {
            LoadAtlasSprite(folder);

            Sprite sprite = null;
            if (!string.IsNullOrEmpty(name))
            {
                m_AtlasDic[folder].TryGetValue(name, out sprite);
            }
            return sprite;
        }
    }
}
