namespace VnaApplication.Model.VnaStateTypes
{
    /// <summary>
    /// Types that can format themselves as a SCPI argument.
    /// </summary>
    public interface IScpiParam
    {
        /// <summary>
        /// Convert instance to scpi parameter
        /// </summary>
        /// <returns></returns>
        string ToScpiParameter();
    }

}
