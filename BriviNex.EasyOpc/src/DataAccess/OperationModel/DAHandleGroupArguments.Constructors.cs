namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    partial class DAHandleGroupArguments
    {
        /// <summary>
        /// Initializes an instance with a subscription handle, a requested update rate and a percent deadband.
        /// </summary>
        public DAHandleGroupArguments(int handle, int requestedUpdateRate, float percentDeadband)
            : this(handle, new DAGroupParameters(requestedUpdateRate, percentDeadband))
        {
        }
    }
}
