using UnityEngine;

/// <summary>
/// One popup's links, icon URLs and downloaded icon textures, filled by OBMENOReadXML.
/// </summary>
[System.Serializable]
public class AdDetails
{
    public string LeftIconURL;
    public string RightIconURL;
    public string LeftIcon1URL;
    public string RightIcon1URL;
    public string ThirdIconURL;
    public string ThirdIcon1URL;

    public string LeftIconTextureURL;
    public string RightIconTextureURL;
    public string LeftIcon1TextureURL;
    public string RightIcon1TextureURL;
    public string thirdIconTextureURL;
    public string thirdIcon1TextureURL;

    public Texture2D LeftIconTexture;
    public Texture2D RightIconTexture;
    public Texture2D LeftIcon1Texture;
    public Texture2D RightIcon1Texture;
    public Texture2D ThirdIconTexture;
    public Texture2D ThirdIcon1Texture;
}
