/*
 * Declares user-detail operations keyed by a user's Guid: reading, saving and creating details,
 * accepting terms, and deleting the user.
 */
using System;
using BrireBex.ViewModels;

namespace BrireBex.Abstract
{
    internal interface IUserManager
    {
        UserDetailsViewModel GetUserDetails(Guid userId);

        void SaveUserDetails(UserDetailsViewModel userDetails, Guid userId);

        void CreateUserDetails(UserDetailsViewModel userDetails, Guid userId);

        void AcceptTerms(Guid userId);

        void DeleteUser(Guid userId);
    }
}
