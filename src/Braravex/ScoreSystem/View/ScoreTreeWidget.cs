/*
 * Shows a tree image whose sprite follows the progress tracker's tree growth level. It loads one
 * sprite per level from resources and releases the previous one. The constructor subscribes to
 * growth level changes and immediately applies the current level, so the image is correct from the
 * start.
 */
using Braravex.Engine.Core;
using Braravex.Exceptions;
using Braravex.Extensions;
using Braravex.Unity.Engine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.ScoreSystem.View
{
    public class ScoreTreeWidget : UIWidget
    {
        public ScoreTreeWidget (RectTransform rootInstance) : base (rootInstance)
        {
            this.imgTree = this.Root.FindComponent<Image>(NAME_IMG_TREE);

            // Cleared first so that the first level applied has no previous sprite to unload,
            // leaving the prefab's own sprite untouched.
            this.imgTree.sprite = null;

            this.treeSpritePathMap = new Dictionary<int, string>();

            // Covers levels 0 to 9 inclusive, ten paths in all, each being the base path with the
            // level appended.
            for (int i = 0; i <= MAX_GROWTH_LEVEL; ++i)
            {
                var path = PATH_SPRITE_BASE + i;

                this.treeSpritePathMap.Add(i, path);
            }

            GameController.Self.ProgressTracker.OnTreeGrowthLevelChanged += HandleOnTreeGrowthLevelChanged;
            var currentGrowthLevel = GameController.Self.ProgressTracker.TreeGrowthLevel;

            HandleOnTreeGrowthLevelChanged(currentGrowthLevel);
        }

        private void HandleOnTreeGrowthLevelChanged (int growthLevel)
        {
            Debug.Log("HandleOnTreeGrowthLevelChanged@ScoreTreeWidget:" + growthLevel);

            // Checked before the map lookup. An out-of-range level throws and leaves the current
            // sprite in place.
            if (growthLevel < 0 || growthLevel > MAX_GROWTH_LEVEL)
            {
                throw new System.IndexOutOfRangeException(growthLevel.ToString());
            }

            var oldSprite = this.imgTree.sprite;

            var spritePath = treeSpritePathMap[growthLevel];
            var sprite = ResourceManager.Self.Get<Sprite>(spritePath);

            if (sprite == null)
            {
                throw new ResourceNotFoundException(spritePath);
            }

            this.imgTree.sprite = sprite;

            // The old sprite is released only after the new one is assigned. A failed load throws
            // before either step happens.
            if (oldSprite != null)
            {
                ResourceManager.Self.UnloadAsset<Sprite>(oldSprite);
            }
        }
        
        private readonly Image                                      imgTree;

        private readonly Dictionary<int,string>                     treeSpritePathMap;

        private const string                                        NAME_IMG_TREE = "ImgTree";

        private const string                                        PATH_SPRITE_BASE    = "Images/Sprites/UI/ScoreView/T_ScoreTree_";

        private const int                                           MAX_GROWTH_LEVEL = 9;
    }
}
