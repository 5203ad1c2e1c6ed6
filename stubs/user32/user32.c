/* Stand-in for the two user32 calls the gauge makes to drag its borderless window. Under Mono no
   window manager acts on them here: both only return. */
int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *window, int message, int wParam, int lParam)
{
    return 0;
}
