/*
 * Base entity holding an integer Id and a byte-array TimeStamp.
 */
using System.Collections.Generic;

namespace Domain.entity
{
    public class BasicEntity
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
