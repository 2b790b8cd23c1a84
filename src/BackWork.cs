/*
 * Loads atlas JSON text assets from Resources, turns each into a TextureAtlasInfo holding per-file
 * frame rects and an overall size, and answers lookups by atlas name. Awake calls ParseAtlasJSONs,
 * and the method returns at once while anything is stored, so another script may call it earlier
 * without double parsing. Lookups scan linearly and return zero values when nothing matches.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.IO; 

public class BackWork: MonoBehaviour
{
    public string[] atlasJSONs;
    /// <summary>
    /// Holds one TextureAtlasInfo per asset that loaded, in atlasJSONs order.
    /// </summary>
    ArrayList m_atlasDatas = new ArrayList();
    
    void Awake()
    {
        ParseAtlasJSONs();
    }

    public void ParseAtlasJSONs ()
    {
        // If every asset failed to load, the list stays empty and a later call tries again.
        if (m_atlasDatas.Count > 0)
            return;

        for (int i = 0; i < atlasJSONs.Length; i++)
        {
            string jsonString = string.Empty;
            TextAsset textRef = (TextAsset) Resources.Load(atlasJSONs[i], typeof(TextAsset));
            StringReader reader = textRef != null ? new StringReader (textRef.text) : null;

            if (reader == null)
            {
                Debug.Log(atlasJSONs[i] + " not found or not readable");
                continue;
            }
            // Lines are joined with no separator, so newlines are dropped; JSON needs none between
            // tokens.
            while (true) 
            {
                string line = reader.ReadLine ();
                if (line == null)
                    break;
                jsonString += line;
            }

            TextureAtlasInfo atlasInfo = new TextureAtlasInfo ();
            // The resource path, not any name inside the JSON, is the key that lookups match.
            atlasInfo.m_atlasName = atlasJSONs[i];

            var jsonTable = (IDictionary)Json.Deserialize(jsonString);
            if (jsonTable != null)
            {
                var frameList = (IList)jsonTable ["frames"];
                if (frameList != null)
                {
                    for (int j = 0; j < frameList.Count; j++) {
                        var fileTable = (IDictionary)frameList [j];
                        TextureFileInfo fileInfo = new TextureFileInfo ();
                        fileInfo.m_fileName = (string)fileTable ["filename"];
                        var frameTable = (IDictionary)fileTable ["frame"];
                        if (frameTable != null)
                        {
                            // MiniJSON gives whole numbers as long, so these unboxing casts throw
                            // if a value holds a fraction and arrives as double.
                            long x = (long)frameTable ["x"];
                            long y = (long)frameTable ["y"];
                            long w = (long)frameTable ["w"];
                            long h = (long)frameTable ["h"];
                            fileInfo.m_frame = new Rect (x, y, w, h);
                        }
                        atlasInfo.m_files.Add (fileInfo);
                    }
                }
                var metaTable = (IDictionary)jsonTable ["meta"];
                if (metaTable != null)
                {
                    var sizeTable = (IDictionary)metaTable ["size"];
                    if (sizeTable != null)
                    {
                        long x = (long)sizeTable ["w"];
                        long y = (long)sizeTable ["h"];
                        atlasInfo.m_size = new Vector2 (x, y);
                    }
                }
            }
            // Added even when the JSON failed to parse, then without frames or size set here.
            m_atlasDatas.Add (atlasInfo);
        }
    }

    /// <summary>
    /// Returns the size of the first atlas whose name equals jsonFileName, else Vector2.zero.
    /// </summary>
    public Vector2 GetMetaDataFor (string jsonFileName)
    {
        for (int i = 0; i < m_atlasDatas.Count; i++)
        {
            TextureAtlasInfo atlasInfo = (TextureAtlasInfo) m_atlasDatas[i];
            if (atlasInfo.m_atlasName == jsonFileName)
                return atlasInfo.m_size;
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Only atlases named jsonFileName are searched and the first file named imageFileName wins;
    /// with no match the result is an all-zero rect, which callers cannot tell from a real empty
    /// frame.
    /// </summary>
    public Rect GetRectFor (string imageFileName, string jsonFileName)
    {
        for (int i = 0; i < m_atlasDatas.Count; i++)
        {
            TextureAtlasInfo atlasInfo = (TextureAtlasInfo) m_atlasDatas[i];
            if (atlasInfo.m_atlasName == jsonFileName)
            {
                for (int j = 0; j < atlasInfo.m_files.Count; j++)
                {
                    TextureFileInfo fileInfo = (TextureFileInfo) atlasInfo.m_files[j];
                    if (fileInfo.m_fileName == imageFileName)
                        return fileInfo.m_frame;
                }
            }
        }
        return new Rect (0,0,0,0);
    }
}
