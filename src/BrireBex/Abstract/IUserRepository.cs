using System;
using BrireBex.ViewModels;

namespace BrireBex.Abstract
{
    /// <summary>
    /// The store of user details, handed in by the caller.
    /// </summary>
    internal interface IUserRepository
    {
        UserDetailsViewModel GetUserDetails(Guid userId);

        void SaveUserDetails(UserDetailsViewModel userDetails, Guid userId);

        void CreateUserDetails(UserDetailsViewModel userDetails, Guid userId);

        void AcceptTerms(Guid userId);

        void DeleteUserData(Guid userId);
    }
}
