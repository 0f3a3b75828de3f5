/*
 * Serializable holder for an Amaranth connection: base URL, group sequence, login id and password,
 * plus the session hash and token. The constructor copies each argument into its property as
 * given, matching the six values AmaranthManager's longest constructor takes.
 */
using System;

namespace RENSANEX.Database.Amaranth
{
    [Serializable]
    public class AmaranthInfo
    {
        public string BaseUrl { get; set; }

        public string GroupSeq { get; set; }

        public string Id { get; set; }

        public string Password { get; set; }

        public string Hash { get; set; }

        public string Token { get; set; }

        public AmaranthInfo(string baseUrl, string groupSeq, string id, string password, string hash, string token)
        {
            BaseUrl = baseUrl;
            GroupSeq = groupSeq;
            Id = id;
            Password = password;
            Hash = hash;
            Token = token;
        }
    }
}
