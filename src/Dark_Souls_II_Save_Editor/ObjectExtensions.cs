namespace Dark_Souls_II_Save_Editor
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// The value as a T, or null when it is not one.
        /// </summary>
        public static T AsType<T>(this object value) where T : class
        {
            return value as T;
        }
    }
}
