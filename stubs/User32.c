/* Stand-in for Windows' User32.dll on Linux: an icon of Mono's Bitmap.GetHicon is a libgdiplus image. */
int GdipDisposeImage(void *image);

int DestroyIcon(void *hIcon)
{
    return GdipDisposeImage(hIcon) == 0;
}
