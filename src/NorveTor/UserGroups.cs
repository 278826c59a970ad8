namespace NorveTor
{
    /// <summary>
    /// Integer group ids listed out of numeric order, each value unique, with Unknown at zero. The
    /// ids are not contiguous: values such as 1, 13, 18 and 25 have no member, so casting those
    /// integers yields an unnamed enum value, and a switch over these members misses them.
    /// </summary>
    public enum UserGroups : int
    {
        Awaiting_Email = 3,
        Inactive_User = 17,
        Banned_User = 8,
        Suspended_user = 14,
        Awaiting_Moderation = 4,
        Disabled_User = 32,
        Vip_member = 9,
        _3HDev = 11,
        Advertiser = 30,
        Developer = 15,
        GFX_Artist = 28,
        Haven_Donater = 21,
        Lite_developer = 23,
        Member = 16,
        News_Chief = 20,
        News_Reporter = 12,
        Pro_Developer = 24,
        Reverse_Engineer = 29,
        SeniorMember = 22,
        Shadow_Member = 10,
        Trainer_Developer = 31,
        Administrator = 6,
        Junior_Member = 2,
        Super_Moderator = 5,
        Moderator = 7,
        Sexy_Member = 33,
        Renatus = 34,
        Unknown = 0
    }
}
