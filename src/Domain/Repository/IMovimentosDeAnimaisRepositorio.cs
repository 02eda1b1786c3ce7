/*
 * Lists the movement items of one animal and deletes a single movement of that animal.
 */
using System.Collections.Generic;
using DataTransfer.DTO;

namespace Domain.Repository
{
    public interface IMovimentosDeAnimaisRepositorio
    {
        List<MovimentosDeAnimalDTO.Item> Lista(int idAnimal);
        void Exclui(int idAnimal, int idMovimento);
    }
}
