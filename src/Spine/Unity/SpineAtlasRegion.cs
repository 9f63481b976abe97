/*
 * Inspector attribute naming the field that holds the atlas asset; empty by default.
 */
namespace Spine.Unity
{
    using UnityEngine;

    public class SpineAtlasRegion : PropertyAttribute
    {
        public string atlasAssetField;

        public SpineAtlasRegion(string atlasAssetField = "")
        {
            this.atlasAssetField = atlasAssetField;
        }
    }
}
