/*
 * Holds a user object identifier and a list of attributes; the constructor creates the list empty
 * and its private setter means callers can only edit it, never replace it.
 */
using System.Collections.Generic;

namespace EmailSignatures.Common.Models
{
    public class UserAttributesModel
    {
        public string ObjectId { get; set; }

        public List<UserAttribute> Attributes { get; private set; }


        public UserAttributesModel(string strObjectId)
        {
            ObjectId = strObjectId;
            Attributes = new List<UserAttribute>();
        }
    }
}
