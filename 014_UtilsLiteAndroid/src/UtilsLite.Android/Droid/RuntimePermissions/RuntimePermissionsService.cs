namespace UtilsLite.Droid.RuntimePermissions
{
    /// <summary>
    /// The runtime-permission service of the activity on screen (each activity puts its own when it starts).
    /// </summary>
    public static class RuntimePermissionsService
    {
        #region Fields

        private static volatile IRuntimePermissionsServiceImpl ms_current;

        #endregion

        public static IRuntimePermissionsServiceImpl Current
        {
            get { return ms_current; }
            set { ms_current = value; }
        }
    }
}
