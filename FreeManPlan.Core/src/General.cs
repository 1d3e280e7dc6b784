/*
 * Shared enumerations for planning entity kinds, spell types and statuses, update kinds, docking
 * and calendar periods and views, message routing and delivery, log and error categories,
 * languages, drag modes and filters.
 */
using System;

namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// Members take implicit values 0 through 5 in declaration order, so inserting a member shifts
    /// the number of every later one.
    /// </summary>
    public enum ManPlanType
    {
        Company,
        ManPlanUser,
        Resource,
        ResourceGroup,
        Organisation,
        Bound
    }
    public enum SpellType
    {
        /// <summary>
        /// Numbering starts at 1, so default(SpellType), which is 0, matches no named member;
        /// SpellStatus below works the same way.
        /// </summary>
        Normal = 1,
        Rule = 2,
        Event =3,
        RegularRule = 4
    }
    public enum SpellStatus
    {
        Unchanged = 1,
        Updated = 2,
        Added = 3,
        Deleted =4
    }
    public enum UpdateType
    {
        Update,
        Insert,
        Delete,
        Sync
    }
    public enum DockingLocation
    {
        Left,
        Top,
        Right,
        Bottom
    }
    public enum CalenderPeriod
    {
        Day,
        Week,
        Month,
    }
    public enum MessageType
    {
        SendLoginToNewMember = 1,
        SendLoginToOldMember = 2,
        PublishRequirement = 3,
        ConfirmRequirement = 4,
        GeneralMessage = 5
    }
    public enum ErrorType
    {
        Exception,
        Varning,
    }
    public enum MessageSent
    {
        /// <summary>
        /// Only 0 and 2 are named; casting 1 to this enum gives an unnamed value.
        /// </summary>
        NotSent = 0,
        MessageSentOk = 2,
    }
    public enum LogMessageType
    {
        Exception = 1,
        Message = 2,
    }

    public enum Lang
    {
        Swedish = 0,
        English = 3000,
    }
    public enum DragAndDropType
    {
        Floating,
        Exact,
    }

    public enum CalendarView
    {
        Calendar,
        Properties,
    }

    public enum SendMessageTo
    {
        OwnQualifiedEmp,
        AllOwnEmp,
        AllEmpInOrganisation,
        SelectedUser,
    }
    public enum SendMessageBy
    {
        OnlyWebb,
        Mail,
        SMS,
    }
    public enum FilterType
    {
        Spell,
        Event,
    }
}
