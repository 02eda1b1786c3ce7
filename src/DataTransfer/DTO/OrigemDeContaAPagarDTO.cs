/*
 * Transfer type for the origin of a payable; it declares no members.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class OrigemDeContaAPagarDTO
    {
    }
}
