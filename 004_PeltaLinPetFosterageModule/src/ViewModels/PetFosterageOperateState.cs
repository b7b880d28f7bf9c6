/*
 * Three operate states, Normal, Change and Merge, with fixed values 0–2.
 */
namespace PeltaLin.PetFosterageModule.ViewModels
{
    enum PetFosterageOperateState
    {
        Normal = 0,
        Change = 1,
        Merge = 2
    }
}
