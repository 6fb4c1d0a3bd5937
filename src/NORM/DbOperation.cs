/*
 * Declares four direction values for an operation: IN, OUT, BOTH, NONE.
 */
namespace NCommonLibrary.NORM
{
    #region DbOperation

    public enum DbOperation
    {
        IN,
        OUT,
        BOTH,
        NONE
    }


    #endregion
}
