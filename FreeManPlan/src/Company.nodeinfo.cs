namespace se.alvotix.FreeManPlan
{
    public partial class Company
    {
        /// <summary>
        /// What a node of the company tree stands for. It is kept in the node's Tag.
        /// </summary>
        public class nodeinfo
        {
            public int orgId;
            public int comId;
            public int userId;
            public int resId;
            public string nodeName = "";
            public ManPlanType nodeType;
        }
    }
}
