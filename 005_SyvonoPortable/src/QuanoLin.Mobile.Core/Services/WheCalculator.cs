using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Core.Services
{
    public class WheCalculator : IWheCalculator
    {
        public WheCalculator(IEnumerable<IFuncStepItem> steps, decimal heatRate)
        {
            Check.That<PreCondition>().WithId("170621122019").IsNotNullOrEmpty(steps);
            m_steps = steps.Where(x => x.Type == eFuncStepType.TemperatureVsShowers).OfType<ITemperatureVsShowersItem>().ToArray();
            // A rate below one is raised to one, so the division below never divides by zero or a
            // negative.
            if (heatRate < decimal.One) m_heatRate = decimal.One;
            else m_heatRate = heatRate;
        }

        public int ShowersFromTemperature(decimal temperature)
        {
            Check.That<PreCondition>().WithId("170614153956").IsNotNull(m_steps);
            if (m_steps.IsEmpty()) return 0;
            if (m_steps.Count() == 1) return m_steps.First().Showers;
            var orderedSteps = m_steps.OrderBy(x => x.Temperature).ToArray();
            // temperature lower than min step temperatures
            // let set to the first step (lower temperature)
            var firstStep = orderedSteps.First();
            if (temperature < firstStep.Temperature)
                return firstStep.Showers;
            // temperature higher than last step temperatures
            // let set to the last step (higher temperature)
            var lastStep = orderedSteps.Last();
            // Uses >= because the ranges below leave out the last step's own temperature.
            if (temperature >= lastStep.Temperature)
                return lastStep.Showers;
            // other cases are in a range from two next steps
            var ranges = new List<Tuple<Range<decimal>, int>>(3);
            var stepsCount = orderedSteps.Length - 1;
            for (var i = 0; i < stepsCount; i++)
            {
                var stepD = orderedSteps[i];
                var stepU = orderedSteps[i + 1];
                // The upper bound is cut just below the next step's temperature, so a temperature
                // equal to a step's value picks that step. For example, steps at 40 and 45 give a
                // range of 40 to 44.999999 that returns the showers of step 40.
                ranges.Add(Tuple.Create(UtilsLite.Range.Create(stepD.Temperature, stepU.Temperature - 0.000001m), stepD.Showers));
            }
            return ranges.First(x => x.Item1.Contains(temperature)).Item2;
        }

        public TimeSpan TimeRequiredToHeatWater(decimal fromTemp, decimal toTemp)
        {
            if (fromTemp >= toTemp) return TimeSpan.Zero;
            // For example, heating from 20 to 50 at a rate of 30 takes 60 minutes.
            var minutes = (toTemp - fromTemp) * 60m / m_heatRate;
            return TimeSpan.FromMinutes((double)minutes);
        }

        public decimal TemperatureFromShowers(int showers)
        {
            if (showers == 0 || m_steps.IsEmpty()) return decimal.Zero;
            foreach (var s in m_steps)
            {
                if (s.Showers == showers) return s.Temperature;
            }
            // Missing steps means that there are impossible to get selected showers within a current temperature range
            // Example: 
            // temperature - showers
            // 42C - 42
            // 42 is an invalid input because this is a limit
            // requested showers is 37 so a simple loop does not found the value
            // we have to select nearest temperature value to the requested one
            if (_AnyMissingStep())
            {
                // Steps with the same distance are split by fewer showers. For example, a request
                // for 37 with steps of 35 and 39 scores 235 against 239, so 35 wins.
                var step = m_steps.Where(x => x.Showers > 0).Select(x => new { step = x, score = Math.Abs(showers - x.Showers) }).OrderBy(x => x.score * 100 + x.step.Showers).FirstOrDefault();
                if (step != null) return step.step.Temperature;
            }
            // last chance to return value is yet to set the highest temperature
            return m_steps.Last().Temperature;
        }

        private bool _AnyMissingStep()
        {
            var showers = m_steps.Select(x => x.Showers).ToHashSet();
            // Any number from 1 up to the last step's showers that no step holds counts as a gap.
            return Enumerable.Range(1, m_steps.Last().Showers).Any(x => !showers.Contains(x));
        }
        
        private readonly IEnumerable<ITemperatureVsShowersItem> m_steps;
        private readonly decimal m_heatRate;
    }
}
