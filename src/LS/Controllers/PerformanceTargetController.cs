using System.Collections.Generic;
using LS.DAL;
using LS.Models.PerformanceCounters;

namespace LS.Controllers
{
    public class PerformanceTargetController
    {
        private readonly PerformanceTargetRepository _repository;

        public PerformanceTargetController(PerformanceTargetRepository repository)
        {
            _repository = repository;
        }

        public List<PerformanceTarget> GetPerformanceTargets() => _repository.GetPerformanceTargets();
    }
}
