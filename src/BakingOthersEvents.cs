/*
 * What the baking kitchen's photo screens report: the phone's camera opening and closing (with or
 * without a photo taken) and a photo of the day published.
 */
using System;

public class BakingOthersEvents
{
    public event Action PhotomodeOpened;
    public event Action PhotomodeClosed;
    public event Action PhotomodeClosedWithoutTakingPhoto;
    public event Action PhotoOfTheDayPublished;

    public void NotifyPhotomodeOpened()
    {
        PhotomodeOpened?.Invoke();
    }

    public void NotifyPhotomodeClosed()
    {
        PhotomodeClosed?.Invoke();
    }

    public void NotifyPhotomodeClosedWithoutTakingPhoto()
    {
        PhotomodeClosedWithoutTakingPhoto?.Invoke();
    }

    public void NotifyPhotoOfTheDayPublished()
    {
        PhotoOfTheDayPublished?.Invoke();
    }
}
