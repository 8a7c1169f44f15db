/*
 * Holds story data as nested classes, mapping a story number to its line numbers and each line's
 * speaker, face, text, voice, icon, background and sound effect.
 */
using System.Collections.Generic;

public class Story {
    public class StorySetting {
        //第一引数はストーリー、第二引数は行数
        public Dictionary<int, Dictionary<int, StoryLineSetting>> storyData;
    }

    public class StoryLineSetting {
        public string voiceFileName;
        public string charaName;
        public string face;
        public string mainText;
        public string icon;
        public string background;
        public string se;
    }
}
