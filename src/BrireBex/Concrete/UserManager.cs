/*
 * Passes user detail reads, saves, creation, terms acceptance and deletion straight through to the
 * injected user repository. Reads are the one exception: a stored country value longer than two
 * characters is converted from an English country name to a two-letter ISO code before it is
 * returned.
 */
using System;
using RefBase;
using BrireBex.Abstract;
using BrireBex.ViewModels;

namespace BrireBex.Concrete
{
    class UserManager : IUserManager
    {
        private IUserRepository _userRepository;
        public UserManager(IUserRepository userRepository)
        {
            _userRepository = userRepository;
        }

        public UserDetailsViewModel GetUserDetails(Guid userId)
        {
            UserDetailsViewModel userDetails = _userRepository.GetUserDetails(userId);
            // Null values and values of two characters or fewer are returned unchanged. For
            // example, a 7-character English name goes through the conversion, while a 2-character
            // code is passed back as stored.
            if (userDetails.Country != null && userDetails.Country.Length > 2)
            {
                userDetails.Country = LegacyConversions.GetTwoLetterISOCountryCodeFromEnglishName(userDetails.Country);
            }
            return userDetails;
            
        }

        public void SaveUserDetails(UserDetailsViewModel userDetails, Guid userId)
        {
            _userRepository.SaveUserDetails(userDetails, userId);
        }

        public void CreateUserDetails(UserDetailsViewModel userDetails, Guid userId)
        {
            _userRepository.CreateUserDetails(userDetails, userId);
        }

        public void AcceptTerms(Guid userId)
        {
            _userRepository.AcceptTerms(userId);
        }

        public void DeleteUser(Guid userId)
        {
            _userRepository.DeleteUserData(userId);
        }
    }
}
