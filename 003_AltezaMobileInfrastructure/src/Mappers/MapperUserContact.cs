using System.Collections.Generic;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Login;
using System;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    internal class MapperUserContact
    {
        /// <summary>
        /// Contacts loaded from the service start checked, so every existing contact is selected by
        /// default.
        /// </summary>
        public static UserContactModel MapToEntity(UserContactResponse model)
        {
            return new UserContactModel
            {
                Id = model.Id,
                Name = model.ContactName,
                Phone = model.Phone,
                Email = model.Email,
                Type = model.ContactType,
                IsChecked = true
            };
        }

        /// <summary>
        /// CustomerId and UserName come from the signed-in user rather than the contact;
        /// user.Security must be set.
        /// </summary>
        public static UserContactResponse MapToResponse(UserContactModel model, UserModel user)
        {
            return new UserContactResponse
            {
                Id = model.Id,
                ContactName = model.Name,
                Phone = model.Phone,
                Email = model.Email,
                ContactType = model.Type,
                CustomerId = user.CustomerId,
                UserName = user.Security.UserName
            };
        }

        public static List<UserContactModel> MapToEntityList(List<UserContactResponse> model)
        {
            var list = new List<UserContactModel>();
            // A null list throws here, unlike the route mappers, which guard against null.
            foreach (var item in model)
            {
                list.Add(MapToEntity(item));
            }
            return list;
        }

        public static List<UserContactModel> MapToEntityList(List<UserEmergencyContactResponse> model)
        {
            var list = new List<UserContactModel>();
            foreach (var item in model)
            {
                list.Add(MapToEntity(item));
            }
            return list;
        }

        /// <summary>
        /// Emergency contacts have no Id or Type, so those fields keep their defaults. Only Phone1
        /// is carried over.
        /// </summary>
        public static UserContactModel MapToEntity(UserEmergencyContactResponse model)
        {
            return new UserContactModel
            {
                Name = model.Name,
                Phone = model.Phone1,
                Email = model.Email,
                IsChecked = true
            };
        }
    }
}
