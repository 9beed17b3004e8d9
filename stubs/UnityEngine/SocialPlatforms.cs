// Stand-in for the Unity engine's social API (UnityEngine.SocialPlatforms): the scripts reach Play Games
// through the Amanda bridge and use only the achievement description type from here.
namespace UnityEngine.SocialPlatforms
{
    public interface IAchievementDescription
    {
        string id { get; }
        string title { get; }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class AchievementDescription : IAchievementDescription
    {
        public string id { get; set; }
        public string title { get; set; }
        public AchievementDescription(string id, string title) { this.id = id; this.title = title; }
        public override string ToString() => id + " - " + title;
    }
}
