/*
 * Lets a sprite be scratched away or painted in by dragging a pen object or the mouse over it,
 * working on a private copy of the sprite texture. Start builds that copy (eraseTex) from the
 * sprite, or from a near-transparent white sheet sized to coverTex when there is no sprite, and
 * puts it in the renderer. Each frame, Update runs only if Check_bool allows it and the clear or
 * fill mode is on and not yet done. It maps the pen position to texture pixels and stamps a thick
 * segment from the last point to the current one. Clearing writes a near-transparent colour, while
 * filling copies coverTex pixels. After each stamp, checkClear or checkFill samples a coarse grid
 * to decide whether the job is finished and then calls the subclass hook.
 */
using UnityEngine;

/// <summary>
/// Subclasses supply the four hooks: Before_Drawn runs once at the end of Start, Check_bool gates
/// every Update, and Finish_Clear and Finish_Fill run once each time the sampled grid says the
/// matching job is done.
/// </summary>
public abstract class CanEraseable : MonoBehaviour {
    public Texture2D coverTex;
    public bool canClear, canFill;
    public GameObject pen;
    /// <summary>
    /// Brush size in texture pixels; it is subtracted as R/2 from every mapped pen point and also
    /// used as the stroke radius.
    /// </summary>
    public int R = 30;
    Vector3 adjust;
    SpriteRenderer render;
    /// <summary>
    /// Working copy shown by the renderer; all painting and completion checks read and write this
    /// texture, not the source sprite texture.
    /// </summary>
    Texture2D eraseTex;
    public Texture2D currentTex;
    /// <summary>
    /// Latches set by checkClear/checkFill; while one is true its mode stops painting until
    /// setCanClear(true) or setCanFill(true) resets it.
    /// </summary>
    bool isClear, isFill;

    // Use this for initialization
    void Start() {
        isCleaning = false;
        render = GetComponent<SpriteRenderer>();
        // With no sprite assigned, a blank sheet the size of coverTex is built with every pixel at
        // alpha 0.002, so it is almost invisible.
        if(render.sprite == null && coverTex != null)
        {
            currentTex = new Texture2D(coverTex.width, coverTex.height);
            for(int i=0;i<coverTex.width;i++)
            {
                for(int j=0;j<coverTex.height;j++)
                {
                    currentTex.SetPixel(i,j, new Color(1, 1, 1, 0.002f));
                }
            }
            currentTex.Apply();
        }
        else
        {
            currentTex = render.sprite.texture;
        }
        if (eraseTex == null)
        {
            eraseTex = new Texture2D(currentTex.width, currentTex.height);
        }
        // The sprite texture is copied pixel by pixel, so painting changes only eraseTex;
        // currentTex must be readable for GetPixels, and the new sprite is pivoted at its centre.
        eraseTex.SetPixels(currentTex.GetPixels());
        eraseTex.Apply();
        render.sprite = Sprite.Create(eraseTex, new Rect(0, 0, currentTex.width, currentTex.height), new Vector2(0.5f, 0.5f));
        Before_Drawn();
    }
    public void setAdjust(Vector3 v)
    {
        adjust = v;
    }
    public void setCoverText(Texture2D cover)
    {
        coverTex = cover;
    }
    public void setCanClear(bool bo)
    {
        canClear = bo;
        // Re-arms the mode and moves the stroke start to the pen's current pixel, so the first
        // stamp does not draw a line from an old position. Mapping: world offset from this object
        // times 100, plus half the texture size, minus R/2. For example, a pen 0.5 units right of
        // centre on a 512-wide texture with R = 30 gives x = 50 + 256 - 15 = 291.
        if (bo)
        {
            isClear = false;

        }
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (pen != null)
        {
            mousePos = pen.transform.position;
        }
        mousePos -= this.transform.position;
        int x = (int)((mousePos.x) * 100) + eraseTex.width/2 - R / 2;
        int y = (int)((mousePos.y) * 100) + eraseTex.height/2 - R / 2;
        from.x = x;
        from.y = y;
    }
    public void setCanFill(bool bo)
    {
        canFill = bo;
        if (bo)
        {
            isFill = false;
        }
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (pen != null)
        {
            mousePos = pen.transform.position;
        }
        mousePos -= this.transform.position;
        int x = (int)((mousePos.x) * 100) + eraseTex.width / 2 - R / 2;
        int y = (int)((mousePos.y) * 100) + eraseTex.height / 2 - R / 2;
        from.x = x;
        from.y = y;
    }
    /// <summary>
    /// Sets the stroke start directly, in the same texture-pixel space that Update writes to.
    /// </summary>
    public void setFrom(Vector3 v)
    {
        from = v;
    }
    // Update is called once per frame
    void Update() {
        // When the subclass suspends painting, from is left unchanged, so the next active frame
        // joins from the last stamped point.
        if(Check_bool()==false)
        {
            return;
        }
        if ((canClear==true && isClear == false) || (canFill == true && isFill == false))
        {
            
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (pen != null)
            {
                mousePos = pen.transform.position;
            }
            // adjust shifts the pen point in world units before it is mapped to pixels.
            mousePos = mousePos - this.transform.position+adjust;

            int x = (int)((mousePos.x) * 100) + eraseTex.width / 2 - R / 2;
            int y = (int)((mousePos.y) * 100) + eraseTex.height / 2 - R / 2;
            to.x = x;
            to.y = y;
            float R2 =  R;
            // Bounding box of the segment from→to, grown by R and clamped to the texture, so only
            // the region that can change is read and written. For example, from.x 100, to.x 140
            // and R 30 give x 70..170, a width of 100.
            int intScanBounds_yMin = (int)Mathf.Clamp(Mathf.Min(from.y, to.y) - R2, 0.0f, eraseTex.height);
            int intScanBounds_xMin = (int)Mathf.Clamp(Mathf.Min(from.x, to.x) - R2, 0.0f, eraseTex.width);
            float intScanBounds_yMax = Mathf.Clamp(Mathf.Max(from.y, to.y) + R2, 0.0f, eraseTex.height);
            float intScanBounds_xMax = Mathf.Clamp(Mathf.Max(from.x, to.x) + R2, 0.0f, eraseTex.width);
            int intScanBounds_xSize = (int)(intScanBounds_xMax - intScanBounds_xMin);
            int intScanBounds_ySize = (int)(intScanBounds_yMax - intScanBounds_yMin);
            float R2sqr = R * R;
            float invR2sqr = (R + 1) * (R + 1); //an antialias border (+1)
            Color[] blitPixels = eraseTex.GetPixels(intScanBounds_xMin, intScanBounds_yMin, intScanBounds_xSize, intScanBounds_ySize, 0);
            // Without fill, both names refer to the same array; in fill mode blitPixels2 holds the
            // matching block of coverTex.
            Color[] blitPixels2 = blitPixels;
            if (canFill == true)
            {
                blitPixels2 = coverTex.GetPixels(intScanBounds_xMin, intScanBounds_yMin, intScanBounds_xSize, intScanBounds_ySize, 0);
            }
            Color pixel = new Color(0, 0, 0, 0.002f);
            for (int j = 0; j < intScanBounds_ySize; j++)
            {
                
                for (int i = 0; i < intScanBounds_xSize; i++)
                {
                    
                    Vector2 pixelPos = new Vector2(i, j) + new Vector2(intScanBounds_xMin, intScanBounds_yMin);

                    Vector2 pixelCentre = pixelPos + new Vector2(0.5f, 0.5f);
                    // Squared distance from the pixel centre to the closest point on the segment;
                    // with the (R+1)² test below, the stroke is a capsule rather than a single
                    // dot.
                    float pixelDistSqr = (pixelCentre - NearestPointStrict(from, to, pixelCentre)).sqrMagnitude;
                    

                    //if the pixel's center is not within "R", then skip it.
                    if (pixelDistSqr > invR2sqr)
                    {
                        continue;
                    }
                    if (canFill == true)
                    {

                        // Fill copies any cover pixel with non-zero alpha; fully transparent cover
                        // pixels are written as near-transparent black instead.
                        if (blitPixels2[j * intScanBounds_xSize + i].a != 0)
                        {
                            blitPixels[j * intScanBounds_xSize + i] = blitPixels2[j * intScanBounds_xSize + i];
                        }
                        else
                        {
                            blitPixels[j * intScanBounds_xSize + i] = pixel;
                        }
                    }
                    else if (canClear == true)
                    {
                        isCleaning = true;
                        // Clear writes the colour held in pixel; the falloff result only decides
                        // whether pixel is first reloaded from the existing texel, which happens
                        // when it is not positive.
                        pixelDistSqr = GaussFalloff(Mathf.Sqrt(pixelDistSqr), R);
                        if (pixelDistSqr > 0)
                        {

                            

                        }
                        else
                        {
                            pixel = blitPixels[j * intScanBounds_xSize + i]; 
                        }
                        blitPixels[j * intScanBounds_xSize + i] = pixel;
                    }
                    
                }
            }
            // Writes the block back and uploads it; to then becomes the next start, so consecutive
            // frames form a continuous line.
            eraseTex.SetPixels(intScanBounds_xMin, intScanBounds_yMin, intScanBounds_xSize, intScanBounds_ySize, blitPixels, 0);

            eraseTex.Apply();
            from = to;
            // Only one completion check runs per frame; clear is tested first, so with both modes
            // on, fill is checked only after clear has latched.
            if (isClear == false && canClear == true)
            {
                checkClear();
            }
            else if (isFill == false && canFill == true)
            {
                checkFill();
            }
        }
            
        
    }
    /// <summary>
    /// Resets every texel to the near-transparent white used for blank sheets; checkClear calls it
    /// so a mostly cleared picture ends fully cleared.
    /// </summary>
    public void clearEraseTex()
    {
        Color pixel = new Color(1, 1, 1, 0.002f);
        for (int j = 0; j < eraseTex.height; j++)
        {
            for (int i = 0; i < eraseTex.width; i++)
            {
                eraseTex.SetPixel(i, j, pixel);
            }
        }
        eraseTex.Apply();
    }
    public bool checkClear()
    {
        // Samples texels every width/10 and height/10 and counts those with alpha above 0.02; more
        // than 5% of samples still visible means not done. For example, 6 visible out of 100 gives
        // 0.06, so isClear drops back to false.
        int c = 0;
        int a = 0;
        int stepX = eraseTex.width/10; int stepY = eraseTex.height/10;
        isClear = true;

        for (int i = 0; i < eraseTex.width; i+= stepX)
        {
            for (int j = 0; j < eraseTex.height; j+=stepY)
            {
                a++;
                if(eraseTex.GetPixel(i, j).a > 0.02f)
                {
                    c++;
                }
            }
        }
        if ((float)c / (float)a > 0.05f)
        {
            isClear = false;
            return false;
        }
        clearEraseTex();
        Finish_Clear();
        return true;
    }
    public bool checkFill()
    {
        // Every sample where the cover has alpha above 0.02 must equal eraseTex exactly, and the
        // first mismatch ends the scan; transparent cover areas are ignored. On success the whole
        // cover is copied in, so unsampled pixels are completed too.
        int stepX = eraseTex.width / 10; int stepY = eraseTex.height / 10;
        isFill = true;
        for (int i = 0; i < eraseTex.width; i += stepX)
        {
            for (int j = 0; j < eraseTex.height; j += stepY)
            {
                if(coverTex.GetPixel(i, j).a > 0.02f)
                if(eraseTex.GetPixel(i, j)!= coverTex.GetPixel(i, j))
                    {
                        isFill = false;
                        return false;
                    }

            }
        }
        eraseTex.SetPixels(coverTex.GetPixels());
        eraseTex.Apply();
        Finish_Fill();
        return true;
    }
    /// <summary>
    /// Divides by the length; NearestPointStrict returns early on a zero-length line, so that path
    /// never divides by zero.
    /// </summary>
    private static Vector2 Normalize(Vector2 p)
    {
        float mag = p.magnitude;
        return p / mag;
    }

    /// <summary>
    /// Computes 360^-((d/r)^2.5 + 0.01), clamped to 0..1; this is about 0.94 at the centre and
    /// about 0.0026 at d = r.
    /// </summary>
    private static float GaussFalloff(float distance, float inRadius)
    {
        return Mathf.Clamp01(Mathf.Pow(360.0f, -Mathf.Pow(distance / inRadius, 2.5f) - 0.01f));
    }

    /// <summary>
    /// Projects the point onto the segment and clamps the projection to 0..length, so points past
    /// either end map to that endpoint; a zero-length segment returns lineStart. The direction is
    /// unit length, so the divisor is 1. For example, segment (0,0)-(10,0) and point (15,3) give
    /// (10,0).
    /// </summary>
    private static Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
    {
        Vector2 fullLine = lineEnd - lineStart;
        if (fullLine.sqrMagnitude == 0) return lineStart;
        Vector2 fullLineNormal = Normalize(fullLine);
        float projectLength = Vector2.Dot(point - lineStart, fullLineNormal) / Vector2.Dot(fullLineNormal, fullLineNormal);
        return lineStart + Mathf.Clamp(projectLength, 0.0f, fullLine.magnitude) * fullLineNormal;
    }
    public abstract void Before_Drawn();
    public abstract bool Check_bool();
    /// <summary>
    /// Stroke endpoints in texture-pixel coordinates; only x and y are used.
    /// </summary>
    Vector3 from, to;
    bool isCleaning;
    public abstract void Finish_Fill();
    public abstract void Finish_Clear();
}
