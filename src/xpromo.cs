/*
 * Wraps the native xpromo_unity library for lifecycle, UI creation, rendering, state and input
 * calls, passing integer UI handles straight through. A second layer draws through Unity's
 * immediate-mode GUI. CreateImage stores textures in a static dictionary under increasing ids, and
 * DrawImage tints either one of those textures or a 1x1 white texture. Shared static state carries
 * the current tint, fade settings and cached screen size between calls. Initialize fills the white
 * texture, so it must run before drawing id 0. DrawImage uses GUI calls, so it must run inside
 * Unity's OnGUI pass.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class xpromo : MonoBehaviour
{
    /// <summary>
    /// Starts at 1, so no created image gets id 0, which DrawImage reserves for solid fills.
    /// </summary>
    private static int m_NextID = 1;
    private static System.Collections.Generic.Dictionary<int, Texture2D> m_Textures = new System.Collections.Generic.Dictionary<int, Texture2D>();
    /// <summary>
    /// A 1x1 texture that Initialize sets to white, so multiplying it by GUI.color yields a flat
    /// fill of the requested colour.
    /// </summary>
    private static Texture2D m_SolidTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
    /// <summary>
    /// These rects and the colour below are reused on each DrawImage call instead of being built
    /// anew.
    /// </summary>
    private static Rect m_DstRect = new Rect();

    private static Rect m_SrcRect = new Rect();
    private static Color32 m_Color = new Color32();

    /// <summary>
    /// Cached when the class is initialized, then replaced by SetViewport or by RenderUI when the
    /// screen is portrait.
    /// </summary>
    private static int m_ScreenWidth = Screen.width;
    private static int m_ScreenHeight = Screen.height;

    private static bool m_FadeEnable = false;
    /// <summary>
    /// Multiplies RGB in DrawImage only while m_FadeEnable is true. 1.0 leaves colours unchanged.
    /// </summary>
    private static float m_FadeFactor = 1.0f;

    public static int GetScreenWidth() { return m_ScreenWidth; }
    public static int GetScreenHeight() { return m_ScreenHeight; }

    [DllImport("xpromo_unity")]
    private static extern bool xpromoInitialize(string _ClientID, string _XpromoArchive, string _UpsellArchive);
    /// <summary>
    /// Prepares the white texture first, then returns the native initializer's success flag
    /// unchanged.
    /// </summary>
    public static bool Initialize(string _ClientID, string _XpromoArchive, string _UpsellArchive)
    {
        Debug.Log("InitXpromo");

        m_SolidTexture.SetPixel(0, 0, Color.white);
        m_SolidTexture.Apply();

        Debug.Log("ClientID" + _ClientID + " XpromoArchive" + _XpromoArchive + " UpsellArchive" + _UpsellArchive);
        return xpromoInitialize(_ClientID, _XpromoArchive, _UpsellArchive);
    }
    [DllImport("xpromo_unity")]
    private static extern void xpromoShutdown();
    public static void Shutdown()
    {
        xpromoShutdown();
    }

    [DllImport("xpromo_unity")]
    private static extern void xpromoSuspend();
    public static void Suspend()
    {
        xpromoSuspend();
    }

    [DllImport("xpromo_unity")]
    private static extern void xpromoResume();
    public static void Resume()
    {
        xpromoResume();
    }

    [DllImport("xpromo_unity")]
    private static extern void xpromoReport(string _Str);
    public static void Report(string _Str)
    {
        xpromoReport(_Str);
    }

    [DllImport("xpromo_unity")]
    private static extern void xpromoTellAFriend();
    public static void TellAFriend()
    {
        xpromoTellAFriend();
    }

    [DllImport("xpromo_unity")]
    private static extern int xpromoCreateMoreGamesUI();
    public static int CreateMoreGamesUI()
    {
        return xpromoCreateMoreGamesUI();
    }

    [DllImport("xpromo_unity")]
    private static extern int xpromoCreateLandingPageUI();
    public static int CreateLandingPageUI()
    {
        return xpromoCreateLandingPageUI();
    }

    [DllImport("xpromo_unity")]
    private static extern int xpromoCreateUpsellScreenUI();
    public static int CreateUpsellScreenUI()
    {
        return xpromoCreateUpsellScreenUI();
    }

    [DllImport("xpromo_unity")]
    private static extern void xpromoRenderUI(int _UI);
    /// <summary>
    /// The cached size is refreshed only when the screen is taller than wide. In landscape, it
    /// keeps the last value from SetViewport or startup.
    /// </summary>
    public static void RenderUI(int _UI)
    {
        if (Screen.width < Screen.height)
        {
            m_ScreenWidth = Screen.width;
            m_ScreenHeight = Screen.height;
        }

        xpromoRenderUI(_UI);
    }

    [DllImport("xpromo_unity")]
    private static extern bool xpromoDestroyUI(int _UI);
    public static void DestroyUI(int _UI)
    {
        xpromoDestroyUI(_UI);
    }

    /// <summary>
    /// Native UI states as integers. A cast from any other integer still compiles into an unnamed
    /// enum value.
    /// </summary>
    public enum STATE
    {
        Minimized = 0,
        Maximized = 100,
    }
    [DllImport("xpromo_unity")]
    private static extern int xpromoGetUIState(int _UI);
    public static STATE GetUIState(int _UI)
    {
        return (xpromo.STATE)xpromoGetUIState(_UI);
    }

    [DllImport("xpromo_unity")]
    private static extern bool xpromoSetUIState(int _UI, int _State);
    public static bool SetUIState(int _UI, xpromo.STATE _State)
    {
        return xpromoSetUIState(_UI, (int)_State);
    }

    public delegate void UpsellButtonHandler(string _buttonID);
    public static event UpsellButtonHandler OnUpsellButtonPressed = null;
    /// <summary>
    /// Raises OnUpsellButtonPressed with the button id. The null check skips the call when there
    /// are no subscribers.
    /// </summary>
    public static void OnButtonPressed(string _ID)
    {
        if (OnUpsellButtonPressed != null)
        {
            OnUpsellButtonPressed(_ID);
        }
    }

    [DllImport("xpromo_unity")]
    private static extern void xpromoOnPointerPressed(int _UI, int _X, int _Y);
    public static void OnPointerPressed(int _UI, int _X, int _Y)
    {
        xpromoOnPointerPressed(_UI, _X, _Y);
    }

    [DllImport("xpromo_unity")]
    private static extern void xpromoOnPointerReleased(int _UI, int _X, int _Y);
    public static void OnPointerReleased(int _UI, int _X, int _Y)
    {
        xpromoOnPointerReleased(_UI, _X, _Y);
    }

    [DllImport("xpromo_unity")]
    private static extern void xpromoOnPointerMoved(int _UI, int _X, int _Y);
    public static void OnPointerMoved(int _UI, int _X, int _Y)
    {
        xpromoOnPointerMoved(_UI, _X, _Y);
    }

    [DllImport("xpromo_unity")]
    private static extern bool xpromoOnKeyPressed(int _UI, int _KeyCode);
    public static bool OnKeyPressed(int _UI, int _KeyCode)
    {
        return xpromoOnKeyPressed(_UI, _KeyCode);
    }

    [DllImport("xpromo_unity")]
    private static extern bool xpromoOnKeyReleased(int _UI, int _KeyCode);
    public static bool OnKeyReleased(int _UI, int _KeyCode)
    {
        return xpromoOnKeyReleased(_UI, _KeyCode);
    }

    [DllImport("xpromo_unity")]
    private static extern void xpromoFillTextureData(System.IntPtr _Data);
    /// <summary>
    /// Allocates an ARGB32 texture and pins its Width*Height pixel array so native code can write
    /// into it by address. The pixels are copied back, the handle is freed, and the texture is
    /// stored under the next id. The method returns that id and then advances the counter, so the
    /// first two calls return 1 and 2.
    /// </summary>
    public static int CreateImage(int _Width, int _Height)
    {
        Texture2D tex = new Texture2D(_Width, _Height, TextureFormat.ARGB32, false);
        Color32[] rawdata = tex.GetPixels32();
        System.Runtime.InteropServices.GCHandle gc = System.Runtime.InteropServices.GCHandle.Alloc(rawdata, System.Runtime.InteropServices.GCHandleType.Pinned);
        xpromoFillTextureData(gc.AddrOfPinnedObject());
        tex.SetPixels32(rawdata);
        tex.Apply();
        gc.Free();
        m_Textures.Add(m_NextID, tex);
        return m_NextID++;
    }

    /// <summary>
    /// An unknown id makes the dictionary indexer throw. A known one has its texture shrunk to 0x0
    /// before the entry is removed.
    /// </summary>
    public static void DestroyImage(int _Image)
    {
        m_Textures[_Image].Resize(0, 0, TextureFormat.ARGB32, false);
        m_Textures.Remove(_Image);
    }

    /// <summary>
    /// _Color is packed ARGB, one byte per channel. For example, 0x80FF0000 unpacks to a=128,
    /// r=255, g=0, b=0.
    /// </summary>
    public static void DrawImage(int _Image, int _DstX, int _DstY, int _SrcX, int _SrcY, int _Width, int _Height, uint _Color)
    {
        m_Color.a = (byte)(_Color >> 24);
        m_Color.r = (byte)(_Color >> 16);
        m_Color.g = (byte)(_Color >> 8);
        m_Color.b = (byte)(_Color);

        // Fading scales only RGB and leaves alpha as is. With factor 0.5, r=255 becomes 127,
        // because the cast truncates 127.5.
        if (m_FadeEnable)
        {
            m_Color.r = (byte)((float)m_Color.r * m_FadeFactor);
            m_Color.g = (byte)((float)m_Color.g * m_FadeFactor);
            m_Color.b = (byte)((float)m_Color.b * m_FadeFactor);
        }

        GUI.color = m_Color;

        m_DstRect.Set(_DstX, _DstY, _Width, _Height);

        if (_Image != 0)
        {
            Texture2D tex = m_Textures[_Image];
            
            float tw = tex.width;
            float th = tex.height;

            // The negative height flips the region vertically. For a 256x128 texture with source
            // (0,0) and size 64x32, the rect is x=0, y=0.25, w=0.25, h=-0.25.
            m_SrcRect.Set((float)_SrcX / tw, ((float)_SrcY + (float)_Height) / th, (float)_Width / tw, -(float)_Height / th);
            GUI.DrawTextureWithTexCoords(m_DstRect, tex, m_SrcRect);
        }
        else
        {
            // Id 0 draws the whole white texture, tinted by m_Color, as a solid rectangle.
            m_SrcRect.Set(0.0f, 0.0f, 1.0f, 1.0f);
            GUI.DrawTextureWithTexCoords(m_DstRect, m_SolidTexture, m_SrcRect);
        }
    }

    /// <summary>
    /// Overrides the cached screen size until RenderUI runs in portrait.
    /// </summary>
    public static void SetViewport(int _Width, int _Height)
    {
        m_ScreenWidth = _Width;
        m_ScreenHeight = _Height;
    }

    /// <summary>
    /// The factor is used as given, with no clamping. Values above 1 can overflow the byte cast in
    /// DrawImage.
    /// </summary>
    public static void EnableFade(float _Fade)
    {
        m_FadeFactor = _Fade;
        m_FadeEnable = true;
    }

    /// <summary>
    /// Also resets the factor to 1.0, so a later EnableFade starts from a fresh value.
    /// </summary>
    public static void DisableFade()
    {
        m_FadeEnable = false;
        m_FadeFactor = 1.0f;
    }
}
