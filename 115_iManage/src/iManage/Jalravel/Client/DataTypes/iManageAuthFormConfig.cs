namespace iManage.Jalravel.Client.DataTypes
{
    /// <summary>
    /// Config item for the auth data.
    /// </summary>
    public class iManageAuthFormConfig
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public iManageAuthFormConfig()
        {
        }
        /// <summary>
        /// UserName property.
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Remenber Username property.
        /// </summary>
        public bool RememberUserName { get; set; }
    }
}
