/*
 * Carries the new active media to a handler as an index, a MediaSetting, or both. A constructor
 * leaves anything it is not given at its default, index -1 and MediaSetting.UnSupport, so a
 * handler can tell which parts were supplied. Values are fixed once constructed.
 */
using System;

namespace DeviceManagerSDK_Sample
{
    public class ActiveMediaChangeEventArgs : EventArgs
    {
        private int activeIndex = -1;
        private MediaSetting activeMedia = MediaSetting.UnSupport;

        public ActiveMediaChangeEventArgs()
        {
        }
        public ActiveMediaChangeEventArgs(int index)
        {
            this.activeIndex = index;
        }
        public ActiveMediaChangeEventArgs(MediaSetting media)
        {
            this.activeMedia = media;
        }
        public ActiveMediaChangeEventArgs(MediaSetting media, int index)
        {
            this.activeIndex = index;
            this.activeMedia = media;
        }
        public int activeMediaIndex
        {
            get { return this.activeIndex; }
        }
        public MediaSetting activeMediaSetting
        {
            get { return this.activeMedia; }
        }
    }
}
