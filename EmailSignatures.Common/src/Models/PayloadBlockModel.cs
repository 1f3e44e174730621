using C2Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace EmailSignatures.Common.Models
{
    /// <summary>
    /// One block of a larger payload that is stored in the cloud piece by piece.
    /// </summary>
    public class PayloadBlockModel
    {
        /// <summary>
        /// Identyfikator kolejnego bloku zapisywanego w chmurze.
        /// </summary>
        public string BlockID { get; set; }

        /// <summary>
        /// Dane zapisywane w aktualnym bloku.
        /// </summary>
        public byte[] Payload { get; set; }


        public PayloadBlockModel(string strBlockID, byte[] payload)
        {
            BlockID = strBlockID;
            Payload = payload;
        }

        /// <summary>
        /// Lazily cuts the payload into blocks of nBlockSize bytes, 2 MiB by default, with only the
        /// last block shorter. For example, 5 MiB gives blocks of 2, 2 and 1 MiB with indexes 0, 1,
        /// 2. An empty payload yields no blocks.
        /// </summary>
        public static IEnumerable<PayloadBlockModel> CreateBlocks(byte[] payload, int nBlockSize = 2 * 1024 * 1024)
        {
            Ensure.ParamNotNull(payload, nameof(payload));

            // The check runs only once enumeration starts, because this is an iterator method.
            if (nBlockSize <= 0)
                throw new ArgumentException("Block data length must be larger than 0.", nameof(nBlockSize));

            using (var memoryStream = new MemoryStream(payload))
            {
                using (var binaryReader = new BinaryReader(memoryStream))
                {
                    int iBlockIndex = 0;
                    var payloadBlock = binaryReader.ReadBytes(nBlockSize);
                    while (payloadBlock.Length != 0)
                    {
                        // BlockIndex zapisany w BlockID musi spelniac wymagania:
                        //      If the create mode is CommittedBlocks, then the total number of blocks cannot exceed 100,000.
                        // Niestety nie mozna uzywac Guid do wyliczania wartosci unikalnych.
                        string strBlockIndex = Convert.ToBase64String(BitConverter.GetBytes(iBlockIndex));
                        // Every BlockID is the Base64 of a 4 byte int, so all ids have the same
                        // length; index 0 becomes AAAAAA==.
                        yield return new PayloadBlockModel(strBlockIndex, payloadBlock);

                        payloadBlock = binaryReader.ReadBytes(nBlockSize);
                        ++iBlockIndex;
                    }
                }
            }
        }
    }
}
