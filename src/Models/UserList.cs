/*
 * Serializable wrapper around one string field, List.
 */
using System;

namespace Models
{
    [Serializable]
    public class UserList
    {
        public string List;
    }
}
