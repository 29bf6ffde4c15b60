/*
 * Measures the width of a TextMesh string by adding up per-character widths. Each width comes from
 * the renderer bounds after the mesh text is briefly set to that character, and is then cached in
 * a Hashtable. The space width is derived at construction. Every measurement restores the mesh's
 * original text.
 */
using UnityEngine;
using System.Collections;

public class TextSize
{
    private Hashtable dict;
    private TextMesh textMesh;
    private Renderer renderer;

    public TextSize(TextMesh tm)
    {
        textMesh = tm;
        renderer = tm.renderer;

        dict = new Hashtable();
        getSpace();
    }

    private void getSpace()
    {
        string old = textMesh.text;

        textMesh.text = "a";
        float widthalfa =renderer.bounds.size.x;

        textMesh.text = "a a";
        // A space counts as the width of "a a" minus two "a" widths; if "a" is 0.5 and "a a" is
        // 1.2, a space is 0.2.
        float spaceWidth = renderer.bounds.size.x - 2 * widthalfa;

        dict.Add(' ', spaceWidth);
        dict.Add('a', widthalfa);

        textMesh.text = old;
    }

    public float getTextWidth(string s)
    {
        char[] array = s.ToCharArray();
        float size = 0;
        char c;

        string old = textMesh.text;

        for (int i = 0; i < array.Length; i++)
        {
            c = array[i];

            // A cached character costs no mesh update; an unseen one is measured once and stored,
            // so later calls reuse it.
            if (dict.ContainsKey(c))
            {
                size += (float)dict[c];
            }
            else
            {
                textMesh.text = string.Empty + c;

                // Each character is measured alone, so the sum leaves out any spacing that the
                // font applies between adjacent characters.
                float charWidth = renderer.bounds.size.x;
                dict.Add(c, charWidth);
                
                size += charWidth;
            }
        }

        textMesh.text = old;

        return size;
    }

    public float width
    {
        get { return getTextWidth(textMesh.text); }
    }

    public float height
    {
        // Gives the height of whatever text the mesh shows at the moment.
        get { return renderer.bounds.size.y; }
    }
}
