namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// The shear strength model.
    /// </summary>
    public enum ShearStrengthModel
    {
        /// <summary>
        /// No shear strength model
        /// </summary>
        None = 1,
        /// <summary>
        /// C-Phi shear strength model
        /// </summary>
        CPhi = 2,
        /// <summary>
        /// The stress table.
        /// </summary>
        StressTable = 3,
        /// <summary>
        /// The pseudo values.
        /// </summary>
        PseudoValues = 4,
        /// <summary>
        /// Actual measured Su
        /// </summary>
        CuMeasured = 5,
        /// <summary>
        /// Cu, calculated based of SHANSEP method
        /// </summary>
        CuCalculated = 6,
        /// <summary>
        /// Cu, calculated based on a Cu-gradient
        /// </summary>
        CuGradient = 7,
        /// <summary>
        /// Cu, calculated based on Yield-stress.
        /// </summary>
        CuCalculatedYield = 8,
        /// <summary>
        /// Cphi or Cu by SHANSEP probes
        /// </summary>
        CPhiOrCuCalculated = 9
    }
}
